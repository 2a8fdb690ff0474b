// Stand-in for Unity Ads (the legacy UnityEngine.Advertisements API): once initialized an ad is ready, and a shown ad plays to its end (its callback gets Finished).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool s_initialized;
		static bool s_testMode;

		public static void Initialize(string appId, bool testMode)
		{
			s_testMode = testMode;
			s_initialized = true;
		}

		public static bool IsReady() { return s_initialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			Action<ShowResult> callback = options != null ? options.resultCallback : null;
			if (!IsReady())
			{
				Console.WriteLine("[ad] unity ads " + (placementId ?? "default") + ": not ready");
				if (callback != null)
					callback(ShowResult.Failed);
				return;
			}
			Console.WriteLine("[ad] unity ads " + (placementId ?? "default") + (s_testMode ? " (test)" : string.Empty) + ": shown to the end");
			if (callback != null)
				callback(ShowResult.Finished);
		}
	}
}
