/*
 * Shows a button only while ads may appear, checked on Awake and each FixedUpdate against
 * AdverController's static flags. In game, noAds or a false wasFirst5sec hides it; in the main
 * menu only noAds does.
 */
using UnityEngine;

public class NoAdsDisabler : MonoBehaviour {

    public GameObject button;
    public bool inGame;
    public bool inMainMenu;

    void Check (){

        bool isInAppPurchFullVer = false;

        if (inGame) {
            if (AdverController.noAds || !AdverController.wasFirst5sec || isInAppPurchFullVer) {

                VerifyButtonActive(false);
                return;

            }
        }else if (inMainMenu) {
            if (AdverController.noAds) {

                VerifyButtonActive(false);
                return;

            }
        }

        VerifyButtonActive(true);

    }

    /// <summary>
    /// With no button assigned, this GameObject is used; SetActive is called only when the state
    /// changes.
    /// </summary>
    void VerifyButtonActive(bool value){

        if (button == null) {
            button = gameObject;
        }

        if (button.activeSelf != value) {
            button.SetActive(value);
        }

    }

    void Awake () {
        Check();
    }
	
    void FixedUpdate () {
        Check();
    }
}
