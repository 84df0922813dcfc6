 /*
  * Static settings for networking, room size, match timing and rewards, which CalcRewardValue
  * combines into one payout.
  */
 using UnityEngine;

public static class Config
{
	public const string networkVersion = "0.2";

	public const string AppodealAndroid = "YOUR_APPODEAL_ANDROID_APP_KEY";
	public const string AppodealIOS = "YOUR_APPODEAL_IOS_APP_KEY";

	public static byte minPlayersInRoom = 1;
	public static byte maxPlayersInRoom = 10; 

	public static float[] winPlaceReward = new float[] 
	{ 
		15, 10, 5, 
	};
	public const float matchTime = 120;
	public const float autoRessTime = 5;
	
	

	public const float startMoney = 0;
	public const float notWinReward = 2;
	public const float killReward = 1;
	public const float videoReward = 10;

	public const float absorbOtherExp = 0.3f;
	public const float chanceFor5secVideoAfterGame = 0.6f;
	
	// GameModes
	public static GameMode selectedGameMode
		= GameMode.GrowthRace;
	public static string GetGameModeName()
	{
		return selectedGameMode.ToString();
	}

	public const bool showPhotonStatus = false;

	/// <summary>
	/// Places 1 to 3 earn winPlaceReward and any other place earns notWinReward, plus kills and an
	/// optional video bonus. Place 2 with 3 kills and a watched video gives 10 + 3 + 10 = 23; place
	/// 5 with no kills gives 2.
	/// </summary>
	public static float CalcRewardValue(int winPlace, int kills, bool isVideoWatched = false)
	{
		float result = 0;

		float winPlaceClaimed = notWinReward; // by default
		for (int i = 0; i < winPlaceReward.Length; i++)
		{
			if (winPlace == i+1)
			{
				winPlaceClaimed = winPlaceReward[i];
				break;
			}
		}
		result += winPlaceClaimed;
		result += kills * killReward;
		result += isVideoWatched ? videoReward : 0f;

		return result;
	}
}
