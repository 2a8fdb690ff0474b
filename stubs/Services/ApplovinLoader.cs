// Stand-in for the AppLovin loader plugin component: put on the object that takes AppLovin's events (the one with UnityAdsHelper), it starts the SDK, points its events at this object and preloads the rewarded ad.
using UnityEngine;

public class ApplovinLoader : MonoBehaviour
{
	public static ApplovinLoader myApplovin;

	void Awake()
	{
		myApplovin = this;
		AppLovin.InitializeSdk();
		AppLovin.SetUnityAdListener(gameObject.name);
		preloadInterstitial();
	}

	public void preloadInterstitial()
	{
		AppLovin.LoadRewardedInterstitial();
	}
}
