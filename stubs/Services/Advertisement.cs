// Stand-in for Unity Ads (not its code): ads are ready once initialized and a shown ad finishes at once.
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
		static string s_gameId;

		public static void Initialize(string gameId) { s_gameId = gameId; }

		public static bool IsReady(string placementId) { return s_gameId != null; }

		public static void Show(string placementId, ShowOptions options)
		{
			options.resultCallback?.Invoke(IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
