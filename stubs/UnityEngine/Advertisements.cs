// Stand-in for Unity Ads (the legacy UnityEngine.Advertisements API): once initialized an ad is ready, and a shown ad plays to its end (its callback gets Finished).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
		public string gamerSid { get; set; }
	}

	public static class Advertisement
	{
		public static string gameId { get; private set; }
		public static bool testMode { get; private set; }
		public static bool isInitialized { get; private set; }
		public static bool isShowing { get; private set; }

		/// <summary>The placements shown, in order (null = the default placement).</summary>
		public static readonly List<string> shown = new List<string>();

		public static void Initialize(string appId, bool testMode)
		{
			gameId = appId;
			Advertisement.testMode = testMode;
			isInitialized = true;
		}

		public static bool IsReady() { return IsReady(null); }
		public static bool IsReady(string placementId) { return isInitialized && !isShowing; }

		public static void Show() { Show(null, null); }
		public static void Show(string placementId) { Show(placementId, null); }
		public static void Show(string placementId, ShowOptions options)
		{
			Action<ShowResult> callback = options != null ? options.resultCallback : null;
			if (!IsReady(placementId))
			{
				Console.WriteLine("[ad] unity ads " + (placementId ?? "default") + ": not ready");
				if (callback != null)
					callback(ShowResult.Failed);
				return;
			}

			isShowing = true;
			shown.Add(placementId);
			Console.WriteLine("[ad] unity ads " + (placementId ?? "default") + (testMode ? " (test)" : string.Empty) + ": shown to the end");
			isShowing = false;
			if (callback != null)
				callback(ShowResult.Finished);
		}
	}
}
