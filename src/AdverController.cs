/*
 * Keeps the most recently awoken instance in a static field, starts interstitial and rewarded ads
 * on Start, and shows an interstitial only when ads are allowed and one is loaded.
 */
using UnityEngine;
using AppodealAds.Unity.Api;

public class AdverController : MonoBehaviour
{
	public static AdverController con = null;
	public static bool noAds;
	public static bool wasFirst5sec;

	void Awake()
	{
		con = this;
	}

	void Start()
	{
		Appodeal.initialize(Config.AppodealAndroid, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
	}

	public void Show5SecVideo()
	{
		if (!noAds && Appodeal.isLoaded(Appodeal.INTERSTITIAL))
		{
			Appodeal.show(Appodeal.INTERSTITIAL);
			wasFirst5sec = true;
		}
	}
}
