/*
 * Win screen that shows the local player's score, kills and reward, and credits that reward as
 * soon as it opens. The reward comes from Config.CalcRewardValue using the finishing place and
 * kill count. Exiting disconnects from the match and returns to the main menu, sometimes after a
 * short ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiWinScrn : MonoBehaviour
{
    public Text txtScore;
    public Text txtKills;
    public Text txtYourRevard;

    bool isVideoWatched = false;

    private void OnEnable() {
        // Each time the screen is enabled, the reward is credited again.
        OnShow();
    }

    public void OnShow() {
        Disp();
        ApplyReward();
    }
    
    public void Disp() {
        var player = CityMonstersMatchMaker.inst.mineMonsterCon;

        txtScore.text = Mathf.Round(player.eatenSum).ToString();
        txtKills.text = player.kills.ToString();
        txtYourRevard.text = RewardedValue(player).ToString();
    }

    public float RewardedValue(MonsterCon con) {
        // Disp and ApplyReward both call this, so the amount shown matches the amount credited.
        return Config.CalcRewardValue(con.winPlace, con.kills, isVideoWatched);
    }

    public void ApplyReward() {
        var player = CityMonstersMatchMaker.inst.mineMonsterCon;
        Monetization.money.value += RewardedValue(player);
    }

    public void OnClickExit() {
        // The short video plays with probability chanceFor5secVideoAfterGame. The exit follows
        // either way.
        if(Random.Range(0.0f,1f) <= Config.chanceFor5secVideoAfterGame) {
            AdverController.con.Show5SecVideo();
        }

        ExitToMenu();
    }

    public void OnRewardSucces() {
        // The flat video reward is added on top of the reward already applied when the screen
        // opened.
        Monetization.money.value += Config.videoReward;

        ExitToMenu();
    }

    public void ExitToMenu() {
        CityMonstersMatchMaker.inst.Disconnect();
        ViewController.ShowViewItem("vGameUi/MainMenuUi");
    }
}
