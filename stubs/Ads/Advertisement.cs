// Stand-in for Unity Ads 2.x (UnityEngine.Advertisements): always ready; Show answers at once with NextResult (a test setting, Finished by default).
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
		// Test setting: the result every Show reports. Back to Finished on Host.Reset.
		public static ShowResult NextResult = ShowResult.Finished;

		static Advertisement()
		{
			Host.Resetting += () => NextResult = ShowResult.Finished;
		}

		public static bool IsReady() { return true; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Advertisement: Show " + placementId + " -> " + NextResult);
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(NextResult);
		}
	}
}
