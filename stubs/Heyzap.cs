// Stand-in for the Heyzap ads SDK (an ad service, not rebuilt): ads load only on a started SDK, and whether
// the viewer watches a rewarded video to the end is the host's input, watchedToEnd.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static bool watchedToEnd;

		internal static AdSdk Sdk { get { return AdSdk.Of ("Heyzap"); } }

		public static void Start (string publisherId, int options)
		{
			Sdk.ready = true;
			Sdk.loaded.Add ("interstitial");
		}

		internal static void Fetch (string kind)
		{
			if (Sdk.ready)
				Sdk.loaded.Add (kind);
		}
	}

	public static class HZInterstitialAd
	{
		public static void Show ()
		{
			if (HeyzapAds.Sdk.Show ("interstitial"))
				HeyzapAds.Fetch ("interstitial");
		}
	}

	public static class HZVideoAd
	{
		public static void Fetch () { HeyzapAds.Fetch ("video"); }
		public static void Show () { HeyzapAds.Sdk.Show ("video"); }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener (string state, string tag);
		static AdDisplayListener listener;

		public static void Fetch () { HeyzapAds.Fetch ("rewarded video"); }
		public static void fetch () { Fetch (); }
		public static bool isAvailable () { return HeyzapAds.Sdk.loaded.Contains ("rewarded video"); }
		public static void setDisplayListener (AdDisplayListener displayListener) { listener = displayListener; }
		public static void show () { Show (); }

		public static void Show ()
		{
			if (!HeyzapAds.Sdk.Show ("rewarded video"))
				return;
			string state = HeyzapAds.watchedToEnd ? "incentivized_result_complete" : "incentivized_result_incomplete";
			HeyzapAds.Sdk.Later (() => {
				if (listener != null)
					listener (state, "default");
			});
		}
	}
}
