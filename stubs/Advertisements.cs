// Stand-in for the Unity Ads service: no ad network here; the viewer's answer is a setting a test may change.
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
		/// <summary>Settings: whether an ad is left to show, and what the viewer does with it.</summary>
		public static bool adLeft = true;
		public static ShowResult viewerResult = ShowResult.Finished;

		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }

		public static bool IsReady(string placementId) { return isInitialized && adLeft; }

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("Ad " + placementId + ": " + viewerResult);
			options.resultCallback?.Invoke(viewerResult);
		}
	}
}
