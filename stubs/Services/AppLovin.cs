// Stand-in for the AppLovin Unity SDK (its legacy static API): a rewarded interstitial is loaded on request and, shown, plays to its end; the SDK's events go to the listener object by message, as UnitySendMessage does.
using System;
using UnityEngine;

public static class AppLovin
{
	static string s_listener;
	static bool s_initialized;
	static bool s_loaded;

	public static void InitializeSdk()
	{
		s_initialized = true;
	}

	/// <summary>The object (by name) whose onAppLovinEventReceived(string) gets the SDK's events.</summary>
	public static void SetUnityAdListener(string gameObjectName)
	{
		s_listener = gameObjectName;
	}

	public static void LoadRewardedInterstitial()
	{
		if (!s_initialized)
		{
			Send("LOADREWARDEDFAILED");
			return;
		}
		s_loaded = true;
		Send("LOADEDREWARDED");
	}

	public static bool IsIncentInterstitialReady()
	{
		return s_loaded;
	}

	/// <summary>Shows the loaded ad to its end: the reward is approved, then the ad is hidden.</summary>
	public static void ShowRewardedInterstitial()
	{
		if (!s_loaded)
		{
			Console.WriteLine("[ad] applovin: no rewarded ad loaded");
			return;
		}
		s_loaded = false;
		Console.WriteLine("[ad] applovin rewarded interstitial: shown to the end");
		Send("DISPLAYEDREWARDED");
		Send("VIDEOBEGAN");
		Send("VIDEOSTOPPED");
		Send("REWARDAPPROVEDINFO|1|reward");
		Send("HIDDENREWARDED");
	}

	static void Send(string ev)
	{
		if (s_listener == null)
			return;
		GameObject.Find(s_listener).SendMessage("onAppLovinEventReceived", ev);
	}
}
