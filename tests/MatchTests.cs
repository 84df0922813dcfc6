/*
 * Scene-level checks of the multiplayer match, from the menu buttons through loading, waiting, the
 * running match, death and return, ranking and the end screens, up to disconnecting and starting
 * again. Each test taps buttons and runs simulated seconds, then reads the screen text and the
 * match maker's state; StartMatch gets a running match by playing with a friend and waiting out
 * the wait time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : SceneTest
{
	[Fact]
	public void QuickPlayLoadsThenWaitsWithOurMonsterAtAFreeSpawnPoint()
	{
		scene.Type("PlayerName", "Rex");
		Tap("SetName");
		scene.matchMaker.selectedCharSkin = "Character_Robot_01";
		Tap("Play");
		Engine.Run(1.5f);
		// At 1.5 s the loading text must read 49 to 51 percent, with no network connection made
		// yet.
		Assert.Matches("loading: (49|50|51)%", screen);
		Assert.False(PhotonNetwork.connected);
		Engine.Run(1.7f);
		// By 3.2 s in all the wait screen is up, with our named, skinned monster on a spawn point.
		Assert.Contains("vGameUi/WaitUi", screen);
		Assert.True(Monsters.AtSpawnPoint(scene, ours));
		Assert.Equal("Rex", ours.nickName);
		Assert.True(ours.skinsRoot.Find("Character_Robot_01").gameObject.activeSelf);
		Assert.False(ours.skinsRoot.Find("Character_Big_Ork_01").gameObject.activeSelf);
		// A second short of the wait time the match has still not begun.
		Engine.Run(CityMonstersMatchMaker.timeForWaitPlayers - 1);
		Assert.False(scene.matchMaker.isGameRunning);
		Assert.Contains("vGameUi/WaitUi", screen);
	}

	[Fact]
	public void PlayWithAFriendWaitsWithoutLoading()
	{
		Tap("PlayWithFriend");
		Assert.Contains("vGameUi/WaitUi", screen);
		// Playing with a friend goes straight to waiting; Connect then returns false, and after
		// 0.2 s exactly one monster, ours, exists.
		Assert.False(scene.matchMaker.Connect());
		Engine.Run(0.2f);
		Assert.NotNull(ours);
		Assert.Single(Object.FindObjectsOfType<MonsterCon>());
	}

	[Fact]
	public void MatchStartClosesTheRoomAndFillsItWithNamedBots()
	{
		StartMatch();
		Engine.Frame();
		Assert.False(PhotonNetwork.room.IsOpen);
		Assert.False(PhotonNetwork.room.IsVisible);
		Assert.Equal(Config.maxPlayersInRoom, MonsterCon.CalcRealMonstersCount());
		// Bots fill the room to its maximum, so there is one bot fewer than maxPlayersInRoom.
		Assert.Equal(Config.maxPlayersInRoom - 1, Monsters.bots.Length);
		Assert.All(Monsters.bots, b => Assert.True(b.botAI.enabled && b.nickName != "" && b.nickName != "Bot"));
		// Single throws unless exactly one of a bot's first three skins is active.
		Assert.All(Monsters.bots, b => Assert.Contains(Enumerable.Range(0, 3).Single(i => b.skinsRoot.GetChild(i).gameObject.activeSelf), new[] { 0, 1, 2 }));
		Assert.Contains("vGameUi/InGameUi", screen);
		// One frame in, the timer must show between 1:50 and 1:59 remaining.
		Assert.Matches("Timer: time remain: 1:5\\d", screen);
		Assert.True(ours.isControllable);
	}

	[Fact]
	public void EatenMonsterCountsDownAndComesBackAfterFiveSeconds()
	{
		StartMatch();
		var bot = Monsters.bots[0];
		bot.eatenSum = 10;
		bot.UpdateGrowLevel();
		// Grown from an eatenSum of 10, the bot is expected to be able to eat ours.
		Assert.True(bot.TryEatObject(ours.gameObject));
		Assert.True(ours.anim.GetBool("Death"));
		Assert.False(ours.isControllable);
		Engine.Run(1.2f);
		// At 1.2 s the countdown shows 3; by 5.1 s in all our monster is back, controllable, alive
		// and on a spawn point.
		Assert.Contains("RessTimer: 3", screen);
		Engine.Run(3.9f);
		Assert.True(ours.isControllable);
		Assert.False(ours.anim.GetBool("Death"));
		Assert.True(Monsters.AtSpawnPoint(scene, ours));
		Assert.DoesNotContain("RessTimer", screen);

		// another player's monster comes back under that player's control, not the master's
		var theirs = Object.Instantiate(ours.gameObject).GetComponent<MonsterCon>();
		// An owner ID one above ours makes this copy another player's, so OnRessurection must
		// leave it uncontrollable here.
		theirs.photonView.owner = new PhotonPlayer { ID = PhotonNetwork.player.ID + 1 };
		theirs.photonView.RPC("OnRessurection", PhotonTargets.All);
		Assert.False(theirs.isControllable);
	}

	[Fact]
	public void RankingHighlightsOurRowAndShowsItBelowTheTopFive()
	{
		StartMatch();
		Engine.Frame();
		var bots = Monsters.bots;
		for (int i = 0; i < bots.Length; i++)
			bots[i].eatenSum = 100 + i;
		ours.eatenSum = 1;
		Engine.Frame();
		// Bots score from 100 upward, so fifth is bots[4] with 104; ours at 1 ranks tenth and
		// shows, marked with >, below the top five, making six ranked rows.
		Assert.Contains("  5. " + bots[4].nickName + " 104", screen);
		Assert.Contains("> 10. PlayerName 1", screen);
		Assert.Equal(6, screen.Split('\n').Count(l => l.Contains(". ")));
		ours.eatenSum = 500;
		Engine.Frame();
		Assert.Contains("> 1. PlayerName 500", screen);
		// Leading with 500, ours is within the top five, so no extra row is added.
		Assert.Equal(5, screen.Split('\n').Count(l => l.Contains(". ")));
	}

	[Fact]
	public void FirstPlaceWinsAtTheEndThenDisconnectsAndRestoresTheCity()
	{
		StartMatch();
		var piece = scene.envManager.envList[0];
		// DestEnv hides a city piece by its id; the match's end must bring it back.
		scene.matchMaker.photonView.RPC("DestEnv", PhotonTargets.All, piece.idNum);
		Assert.False(piece.gameObject.activeSelf);
		ours.eatenSum = 1000;
		Engine.Run(CityMonstersMatchMaker.matchTime - 2);
		// Two seconds before matchTime the match is still on; 0.1 s past it the win screen is up.
		Assert.Contains("vGameUi/InGameUi", screen);
		Engine.Run(2.1f);
		Assert.Contains("Title: You win!", screen);
		Assert.Matches("> 1. PlayerName 1\\d\\d\\d", screen);
		Assert.Equal(1, ours.winPlace);
		// After timeBeforePlayerDisconnect the network is left, the piece restored and every
		// monster gone.
		Engine.Run(CityMonstersMatchMaker.timeBeforePlayerDisconnect + 0.1f);
		Assert.False(PhotonNetwork.connected);
		Assert.True(piece.gameObject.activeSelf);
		Assert.Empty(Object.FindObjectsOfType<MonsterCon>());
		Tap("Exit");
		StartMatch();
		Engine.Frame();
		// A second match after Exit must fill the room again from scratch.
		Assert.Equal(Config.maxPlayersInRoom, Object.FindObjectsOfType<MonsterCon>().Length);
		Assert.DoesNotContain("Exception", Log.Of(() =>
		{
			scene.matchMaker.Disconnect();
			Engine.Run(0.1f);
		}));
	}

	[Fact]
	public void AnyOtherPlaceIsGameOver()
	{
		StartMatch();
		Monsters.bots[0].eatenSum = 1000;
		Engine.Run(CityMonstersMatchMaker.matchTime + 0.1f);
		Assert.Contains("Title: Game over", screen);
		Assert.True(ours.winPlace > 1);
	}

	[Fact]
	public void LastMonsterLeftWinsAndDestroyedOnesAreNotCounted()
	{
		StartMatch();
		Engine.Frame();
		var bots = Monsters.bots;
		Object.Destroy(bots[0].gameObject);
		Engine.Frame();
		// A destroyed bot is no longer counted and the match goes on.
		Assert.Equal(Config.maxPlayersInRoom - 1, MonsterCon.CalcRealMonstersCount());
		Assert.Contains("vGameUi/InGameUi", screen);
		foreach (var b in bots)
			Object.Destroy(b.gameObject);
		// With every bot destroyed ours is the last monster left, which wins.
		Engine.Run(0.1f);
		Assert.Contains("Title: You win!", screen);
	}

	[Fact]
	public void StatusPanelReadsJoinedOnePlayerMaster()
	{
		StartMatch();
		// The status panel is switched on and given a frame to write: joined, one player, and we
		// are master.
		scene.photonStatus.gameObject.SetActive(true);
		Engine.Frame();
		Assert.Contains("Status: Joined", screen);
		Assert.Contains("Join: joined: 1", screen);
		Assert.Contains("Master: True", screen);
	}
}
