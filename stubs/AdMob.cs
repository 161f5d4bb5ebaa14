// Stand-in for the AdMob plug-in's controller (an ad service, not rebuilt): a banner shows once created, and
// an interstitial shows only once loaded, after StartInterstitialAd.
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
	public void Show () { Debug.Log ("AdMob: shows the banner"); }
	public void Hide () { Debug.Log ("AdMob: hides the banner"); }
}

public class AndroidAdMobController
{
	public static readonly AndroidAdMobController instance = new AndroidAdMobController ();
	public static AndroidAdMobController Instance { get { return instance; } }

	AdSdk Sdk { get { return AdSdk.Of ("AdMob"); } }

	public void Init (string bannerUnitId) { }
	public GoogleMobileAdBanner CreateAdBanner (TextAnchor anchor, GADBannerSize size) { return new GoogleMobileAdBanner (); }
	public void SetInterstisialsUnitID (string unitId) { }
	public void StartInterstitialAd () { Sdk.ready = true; }

	public void LoadInterstitialAd ()
	{
		if (Sdk.ready)
			Sdk.loaded.Add ("interstitial");
	}

	public void ShowInterstitialAd () { Sdk.Show ("interstitial"); }
}
