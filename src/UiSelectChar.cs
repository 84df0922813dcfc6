/*
 * Character skin picker. It treats the children of skinsRoot as a carousel of skins, each carrying
 * a SkinInfo. currSkinIndex is the skin being browsed, and currAppliedIndex is the one already
 * selected in the matchmaker. Display activates only the browsed child and switches the buy,
 * select and price widgets based on whether that skin is owned. Buying subtracts money and marks
 * the skin owned, and selecting stores the child's name, which OnShow later finds again by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSelectChar : MonoBehaviour {
    public Transform skinsRoot;
    public Text skinName;
    public Text skinPrice;
    public GameObject skinPriceGm;
    public Text skinPriceAYS;
    public Text skinPriceYHNM;
    public GameObject btnBuy;
    public GameObject btnSelect;

    protected int currSkinIndex;
    protected int currAppliedIndex;
    public CityMonstersMatchMaker matchMaker;

    public void OnEnable() {
        OnShow();
    }

    public void OnDisable() {

    }

    public void OnShow() {
        // If no child has the stored name, both indices keep their earlier values.
        string skinName = matchMaker.selectedCharSkin;
        var skinTransform = skinsRoot.Find(skinName);
        if(skinTransform) {
            currSkinIndex = currAppliedIndex = skinTransform.GetSiblingIndex();
        }

        Display();
    }

    /// <summary>
    /// Wraps only one step past either end. With 4 skins, the largest index is 3, so 4 maps to 0
    /// and -1 maps to 3 − (−1) − 1 = 3.
    /// </summary>
    int SkinIndexLoop(int skinIndex) {
        int minSkinIndex = 0;
        int maxSkinIndex = skinsRoot.childCount-1;
        if(skinIndex > maxSkinIndex) {
            return skinIndex - maxSkinIndex - 1;
        }else if(skinIndex < minSkinIndex) {
            return maxSkinIndex - skinIndex - 1;
        }
        return skinIndex;
    }

    public void UiRigth() {
        currSkinIndex = SkinIndexLoop(currSkinIndex+1);
        Display();
    }

    public void UiLeft() {
        currSkinIndex = SkinIndexLoop(currSkinIndex-1);
        Display();
    }

    public void Display() {
        var skinInfo = skinsRoot.GetChild(currSkinIndex).GetComponent<SkinInfo>();
        skinName.text = skinInfo.dispName;
        skinPrice.text = skinInfo.price.ToString();

        // Select is offered only for an owned skin that differs from the applied one.
        JackUtils.ControllActive(btnSelect, skinInfo.isBought && currSkinIndex != currAppliedIndex);
        JackUtils.ControllActive(btnBuy, !skinInfo.isBought);
        JackUtils.ControllActive(skinPriceGm, !skinInfo.isBought);

        for(int i = 0; i < skinsRoot.childCount; i++) {
            skinsRoot.GetChild(i).gameObject.SetActive(currSkinIndex == i);
        }
    }

    public void UiBuySkin() {
        var skinInfo = skinsRoot.GetChild(currSkinIndex).GetComponent<SkinInfo>();
        // With enough money the purchase completes at once; otherwise the no-money dialog opens
        // and shows the price.
        if(skinInfo.price <= Monetization.money.value) {
            UiAYS_Yes();
        }else {
            ViewController.ShowViewItem("vSelCharDialogUi/YouHaveNoMoneyUi");
            skinPriceYHNM.text = skinInfo.price.ToString();
        }
        
    }

    public void UiAYS_Yes() {
        var skinInfo = skinsRoot.GetChild(currSkinIndex).GetComponent<SkinInfo>();
        ViewController.ShowViewItem("vSelCharDialogUi/no");

        // Deducts the price, marks the skin owned, then redraws so the buy button turns into
        // select.
        Monetization.money.value -= skinInfo.price;
        skinInfo.isBought = true;

        Display();
    }

    public void UiSelect() {
        // Stores the child's name, because OnShow finds the applied skin by that name.
        matchMaker.selectedCharSkin = skinsRoot.GetChild(currSkinIndex).name;
        ViewController.ShowViewItem("vGameUi/MainMenuUi");
    }

}
