/*
 * Menu button handlers that start matchmaking, open the character screen, and copy the player name
 * between the input field and the matchmaker. The default play button waits for the loading screen
 * before connecting, while playing with a friend connects immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiScript : MonoBehaviour {

    public InputField inpPlayerName;
	public LoadingScreen loadScrn;

    CityMonstersMatchMaker matchMaker_;
    /// <summary>
    /// Looked up on this GameObject on first use and cached after that.
    /// </summary>
    public CityMonstersMatchMaker matchMaker {
        get {
            if(matchMaker_ == null) {
                matchMaker_ = GetComponent<CityMonstersMatchMaker>();
            }
            return matchMaker_;
        }
    }

    public void UiPlayOffline() {
    }

    public void UiPlayDeffault() {
		// Connecting is deferred to the loading screen's onLoad callback. That callback is set
		// before the screen is shown.
		JackUtils.SimpleFunc onLoaded = () => {
			CityMonstersMatchMaker.inst.Connect();
        };

        loadScrn.onLoad = onLoaded;

		ViewController.ShowViewItem("vGameUi/LoadingScreen");
    }

	public void UiPlayWithFriend() {
		CityMonstersMatchMaker.inst.Connect();
		ViewController.ShowViewItem ("vGameUi/WaitUi");
	}

    public void UiSelectCharacter() {
        ViewController.ShowViewItem("vGameUi/SelectCharUi");
    }

    public void UiShowPlayerName() {
        inpPlayerName.text = matchMaker.selectedPlayerName;
    }

    public void UiSetPlayerName() {
        // Copies the typed name into the matchmaker's selectedPlayerName, which UiShowPlayerName
        // reads back into the field.
        matchMaker.selectedPlayerName = inpPlayerName.text;
    }
}
