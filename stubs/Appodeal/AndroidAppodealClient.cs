// Ads SDK stand-in: the platform client, with no ad network behind it; every ad is a blank one.
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Android
{
	public class AndroidAppodealClient : IAppodealAdsClient
	{
		// Set by a test: no ad loads, as when the network has none to give.
		public static bool noFill;
		int loadedTypes;
		IRewardedVideoAdListener listener;

		// each type asked for loads at once
		public void initialize(string appKey, int adTypes) { loadedTypes = adTypes; }

		public bool isLoaded(int adTypes) { return !noFill && (loadedTypes & adTypes) == adTypes; }

		public bool show(int adTypes)
		{
			if (!isLoaded(adTypes))
				return false;
			Debug.Log("Ad shown: " + adTypes);
			if (adTypes == Appodeal.REWARDED_VIDEO && listener != null)
			{
				listener.onRewardedVideoShown();
				listener.onRewardedVideoFinished(1, "reward");
				listener.onRewardedVideoClosed(true);
				listener.onRewardedVideoLoaded();
			}
			return true;
		}

		public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { this.listener = listener; }
	}
}
