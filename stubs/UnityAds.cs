// Stand-in for the Unity Ads SDK (an ad service, not rebuilt): a video shows only after Initialize, and
// whether the viewer watches it to the end is the host's input, watchedToEnd.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool watchedToEnd;

		static AdSdk Sdk { get { return AdSdk.Of ("Unity Ads"); } }

		public static void Initialize (string gameId, bool testMode = false) { Sdk.ready = true; }

		public static void Show () { Show ("video", null); }

		public static void Show (string zoneId, ShowOptions options)
		{
			if (Sdk.ready)
				Sdk.loaded.Add (zoneId);
			ShowResult result = !Sdk.Show (zoneId) ? ShowResult.Failed : watchedToEnd ? ShowResult.Finished : ShowResult.Skipped;
			if (options != null && options.resultCallback != null)
				Sdk.Later (() => options.resultCallback (result));
		}
	}
}
