/*
 * Menu checks through the built scene: the money counter, the skin shop and the player name, with
 * a bought skin and a set name expected to survive a restart that keeps saved preferences but
 * builds the scene anew.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void MoneyCounterShowsTheMoneyAsItChanges()
	{
		Assert.Contains("Money: money: 0", screen);
		Monetization.money.value = 12;
		// The counter must update as soon as the value is set, without a frame passing.
		Assert.Contains("Money: money: 12", screen);
	}

	[Fact]
	public void SkinShopWrapsSellsWithinTheMoneyAndSelects()
	{
		Tap("Skins");
		Assert.Contains("SkinName: Big Ork", screen);
		Assert.DoesNotContain("[Buy]", screen);
		// The shop opens on Big Ork, which needs no buying; Left wraps to Robot, and two Rights
		// reach Lizard.
		Tap("Left");
		Assert.Contains("SkinName: Robot", screen);
		Tap("Right");
		Tap("Right");
		Assert.Contains("SkinName: Lizard", screen);
		Assert.Contains("SkinPrice: 10", screen);

		Monetization.money.value = 8;
		// 8 is short of the price of 10, so nothing is spent and the no-money dialog shows the
		// price.
		Tap("Buy");
		Assert.Contains("vSelCharDialogUi/YouHaveNoMoneyUi", screen);
		Assert.Contains("NoMoneyPrice: 10", screen);
		Assert.Equal(8, Monetization.money.value);
		Tap("Ok");

		Monetization.money.value = 10;
		Tap("Buy");
		// With exactly 10 the purchase goes through and leaves 0.
		Assert.Equal(0, Monetization.money.value);
		Assert.DoesNotContain("YouHaveNoMoneyUi", screen);
		Assert.DoesNotContain("[Buy]", screen);
		Tap("Select");
		Assert.Contains("vGameUi/MainMenuUi", screen);
		Assert.Equal("Character_Lizard_01", scene.matchMaker.selectedCharSkin);

		World.Restart();
		scene = Scene.Build();
		Tap("Skins");
		// After the restart the bought Lizard is still chosen and owned, so neither Buy nor Select
		// is offered.
		Assert.Contains("SkinName: Lizard", screen);
		Assert.DoesNotContain("[Buy]", screen);
		Assert.DoesNotContain("[Select]", screen);
	}

	[Fact]
	public void PlayerNameHasADefaultIsSetAndKept()
	{
		Assert.Contains("PlayerName: _PlayerName_", screen);
		Assert.True(scene.Type("PlayerName", "Rex"));
		Tap("SetName");
		World.Restart();
		scene = Scene.Build();
		// The name set before the restart is read back from the kept preferences.
		Assert.Contains("PlayerName: _Rex_", screen);
	}
}
