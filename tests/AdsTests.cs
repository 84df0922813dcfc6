/*
 * Drives the scene through a finished match to check the end screen's reward, the rewarded video,
 * the interstitial shown on exit and the NoAds buttons. WinAlone starts a match, lets a frame
 * pass, destroys every bot and runs a tenth of a second, after which the win title must be on
 * screen; several tests begin from that state.
 */
using System.Linq;
using System.Text.RegularExpressions;
using AppodealAds.Unity.Android;
using UnityEngine;
using Xunit;

public class AdsTests : SceneTest
{
	void WinAlone()
	{
		StartMatch();
		Engine.Frame();
		foreach (var b in Monsters.bots)
			Object.Destroy(b.gameObject);
		Engine.Run(0.1f);
		Assert.Contains("Title: You win!", screen);
	}

	[Fact]
	public void EndScreenCreditsTheRewardAndAWatchedVideoAddsTen()
	{
		StartMatch();
		ours.kills = 2;
		ours.eatenSum = 1000;
		Engine.Run(CityMonstersMatchMaker.matchTime + 0.1f);
		// Reward is worked as 15 plus kills, so with 2 kills it is 17, and the money must equal it
		// exactly.
		float reward = 15 + ours.kills;
		Assert.True(ours.kills >= 2);
		Assert.Contains("Score: " + Mathf.Round(ours.eatenSum), screen);
		Assert.Contains("Kills: " + ours.kills, screen);
		Assert.Contains("Reward: " + reward, screen);
		Assert.Equal(reward, Monetization.money.value);
		Tap("Video");
		Assert.Equal(reward, Monetization.money.value);
		// The video's ten arrive only on the next frame, not during the tap, which is why the
		// money is checked before and after Engine.Frame.
		Engine.Frame();
		Assert.Equal(reward + 10, Monetization.money.value);
		Assert.Contains("vGameUi/MainMenuUi", screen);
	}

	[Fact]
	public void ExitGoesToTheMenuShowingTheInterstitialAboutSixTimesInTen()
	{
		WinAlone();
		var win = scene.views.views[0].GetItem("YouWinUi").gameObj.GetComponent<UiWinScrn>();
		Tap("Exit");
		Assert.Contains("vGameUi/MainMenuUi", screen);
		string log = Log.Of(() =>
		{
			// Six in ten of 200 exits is about 120 ads; the range 100 to 140 leaves room for the
			// random draw.
			for (int i = 0; i < 200; i++)
				win.OnClickExit();
		});
		Assert.InRange(Regex.Matches(log, "Ad shown").Count, 100, 140);
		Assert.True(AdverController.wasFirst5sec);
		Assert.Contains("vGameUi/MainMenuUi", screen);
	}

	[Fact]
	public void VideoWithNoAdLoadedFadesTheErrorInAndOutAndRewardsNothing()
	{
		WinAlone();
		Engine.Frame();
		float money = Monetization.money.value;
		AndroidAppodealClient.noFill = true;
		Tap("Video");
		var error = Object.FindObjectsOfType<AdsButton>().Single().errorText;
		// By 0.52 s the error text must be fully faded in; by 3.12 s in all it is faded out, gone
		// from the screen, and nothing was paid.
		Engine.Run(0.52f);
		Assert.InRange(error.color.a, 0.99f, 1f);
		Assert.Contains("VideoError: Error: Video is not ready!", screen);
		Engine.Run(2.6f);
		Assert.Equal(0f, error.color.a);
		Assert.DoesNotContain("VideoError", screen);
		Assert.Equal(money, Monetization.money.value);
		Assert.Contains("Title: You win!", screen);
	}

	[Fact]
	public void NoAdsButtonsFollowTheFlags()
	{
		Assert.Contains("[NoAds]", screen);
		StartMatch();
		Assert.DoesNotContain("[NoAds]", screen);
		AdverController.con.Show5SecVideo();
		Engine.Frame();
		Assert.Contains("[NoAds]", screen);
	}

	[Fact]
	public void RewardByPlaceWithKillsAndVideo()
	{
		// Worked values: first place with no kills gives 15, third with two kills 7, fourth with
		// none 2, and with the third argument true place 0 with three kills still gives 15.
		Assert.Equal(15, Config.CalcRewardValue(1, 0));
		Assert.Equal(7, Config.CalcRewardValue(3, 2));
		Assert.Equal(2, Config.CalcRewardValue(4, 0));
		Assert.Equal(15, Config.CalcRewardValue(0, 3, true));
	}
}
