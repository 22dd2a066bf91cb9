// Stand-in for the engine's ads module (UnityEngine.Advertisements); not the engine itself. An ad is blank: Show() shows it for a
// second, a rewarded ad finishes at once.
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
		public static bool isInitialized { get; private set; }
		public static bool isSupported { get { return true; } }
		static float shownUntil;
		public static bool isShowing { get { return Time.time < shownUntil; } }

		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
		public static bool IsReady() { return true; }
		public static bool IsReady(string placementId) { return true; }
		public static void Show() { shownUntil = Time.time + 1f; }
		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
