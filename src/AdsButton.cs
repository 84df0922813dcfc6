/*
 * Plays an Appodeal rewarded video when the attached Button is clicked, or shows an optional error
 * text that fades in, holds and fades out over three seconds if no video is loaded. Start wires
 * the click to ShowAd and registers this object for video callbacks. A finished video raises
 * onRewardEvent one frame later through CallEvent.
 */
using UnityEngine;
using System.Collections;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.Events;
using UnityEngine.UI;

public class AdsButton : MonoBehaviour, IRewardedVideoAdListener {

    Button m_Button;

    ///<summary>
    ///Optional
    ///</summary>
    public Text errorText;

    public string placementId = "rewardedVideo";

    public string errorMess = "Error: Video is not ready!";

    public UnityEvent onRewardEvent = new UnityEvent();

    
    // Use this for initialization
    void Start () {
        m_Button = GetComponent<Button>();

        if (m_Button) {
            m_Button.onClick.AddListener(ShowAd);
        }

        Appodeal.setRewardedVideoCallbacks(this);
    }

    // Called when rewarded video is loaded.
    public void onRewardedVideoLoaded() { print("Video loaded"); }
    // Called when rewarded video failed to load.
    public void onRewardedVideoFailedToLoad() { print("Video failed"); }
    // Called when rewarded video is presented on the screen
    public void onRewardedVideoShown() { print("Video shown"); }
    // Called when a video has finished playing
    public void onRewardedVideoExpired() { print("Video expired."); }
    // Called when the video has been closed, but this doesn't mean that it was finished.
    public void onRewardedVideoClosed(bool finished){ print("onRewardedVideoClosed"); }
    // Called when user watched the rewarded video and earned a reward.
    public void onRewardedVideoFinished(int amount, string name) {
        print("Reward: " + amount + " " + name);

        // The event is raised through a coroutine, so listeners of onRewardEvent run in a later
        // frame, not inside the SDK callback.
        StartCoroutine("CallEvent");
    }

    public IEnumerator CallEvent () {
        yield return null;
        onRewardEvent.Invoke();
    }

    void ShowAd () {

        // The ad is shown only if a rewarded video is already loaded. Otherwise no load is
        // requested here and only the error text appears.
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) {
            HideErrorText();

            // Registers this instance as the callback target again just before each show.
            Appodeal.setRewardedVideoCallbacks(this);

            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }else {
            ShowErrorText();
        }
    }



    void ShowErrorText () {

        GameObject errGameObj = errorText == null ? null : errorText.gameObject;

        if (errGameObj) {
            if (!errGameObj.activeSelf) {
                errGameObj.SetActive(true);
            }

            errorText.text = errorMess;

            // Stopping the coroutine first restarts the fade, so a repeated failed tap starts a
            // fresh three-second display instead of two coroutines both setting alpha.
            StopCoroutine("ErrorShowAnim");
            StartCoroutine("ErrorShowAnim");
        }
        
    }

    IEnumerator ErrorShowAnim () {

        float showStart = Time.time;
        float alpha = 0f;

        // Timeline over 3 s: fade in during the first 0.5 s, full alpha, then fade out in the last
        // 0.25 s. Example: 0.25 s in gives alpha 0.5; 2.875 s in gives 1 - (2.875 - 2.75) / 0.25 =
        // 0.5.
        while (Time.time < showStart + 3) {

            bool isShowning = JackUtils.ValueInRange(Time.time, showStart, showStart + 0.5f);
            bool isHiding = JackUtils.ValueInRange(Time.time, showStart + 3f - 0.25f, showStart + 3f);

            if (isShowning) {
                alpha = Mathf.Lerp(0f, 1f, (Time.time - showStart) / 0.5f);
            } else if (isHiding) {
                alpha = Mathf.Lerp(1f, 0f, (Time.time - (showStart + 3 - 0.25f)) / (0.25f));
            } else {
                alpha = 1f;
            }

            Debug.Log("isShowning " + isShowning + " alpha " + alpha);

            errorText.color = 
                new Color(errorText.color.r, errorText.color.g, errorText.color.b, alpha);

            yield return null;
        }

        // The last frame of the loop may stop short of zero alpha, so it is forced to zero here;
        // the object stays active but invisible.
        alpha = 0;

        errorText.color =
            new Color(errorText.color.r, errorText.color.g, errorText.color.b, alpha);
    }

    void HideErrorText () {
        GameObject errGameObj = errorText == null ? null : errorText.gameObject;

        if (errGameObj && errGameObj.activeSelf) {
            errGameObj.SetActive(false);
        }
    }

    /// <summary>
    /// A leftover error text is switched off each time this component is enabled.
    /// </summary>
    void OnEnable () {
        HideErrorText();
    }
}
