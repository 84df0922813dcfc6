// Ads SDK stand-in: the SDK's API, handing on to the platform client that AppodealAdsClientFactory gives.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
	public class Appodeal
	{
		public const int INTERSTITIAL = 1;
		public const int REWARDED_VIDEO = 2;

		static IAppodealAdsClient client;
		static IAppodealAdsClient getInstance()
		{
			if (client == null)
				client = AppodealAdsClientFactory.GetAppodealAdsClient();
			return client;
		}

		public static void initialize(string appKey, int adTypes) { getInstance().initialize(appKey, adTypes); }
		public static bool isLoaded(int adTypes) { return getInstance().isLoaded(adTypes); }
		public static bool show(int adTypes) { return getInstance().show(adTypes); }
		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { getInstance().setRewardedVideoCallbacks(listener); }
	}
}

namespace AppodealAds.Unity.Common
{
	public interface IAppodealAdsClient
	{
		void initialize(string appKey, int adTypes);
		bool isLoaded(int adTypes);
		bool show(int adTypes);
		void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
	}

	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded();
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed(bool finished);
		void onRewardedVideoExpired();
	}
}
