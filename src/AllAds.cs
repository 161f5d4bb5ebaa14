/*
 * Keeps one ad object alive across scene loads and starts the ad networks whose IDs are set on
 * IntegrationManager.Instance: AdMob banner and interstitials, Heyzap, and Unity Ads. Awake keeps
 * the first copy through a static flag and destroys any later copy. Start records the static
 * instance and runs the setup methods in order, finishing with the banner. Show methods wrap each
 * network's display call. Heyzap rewarded results update a status text, and on completion show a
 * pop-up and pass 100 to Constants.SetTotalCash.
 */
using System;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;

public class AllAds : MonoBehaviour
{

    private GoogleMobileAdBanner banner;
    /// <summary>
    /// Static, so it stays true across scene loads; once set, every later AllAds is destroyed in
    /// Awake.
    /// </summary>
    public static bool objCreated;
    public GameObject popUp;

    private GameObject parent;
    public static AllAds instance = null;

    void Awake()
    {
        if (!objCreated)
        {
            DontDestroyOnLoad(gameObject);
            objCreated = true;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        instance = this;


        StartAdmob();
        StartHeyzApp();
        StartAnalytics();
        StartUnityAds();
        // Must come after StartAdmob, because banner stays null unless a non-empty AdmobBannerID
        // created it.
        ShowBanner();

    }

    public void StartAdmob()
    {
        if (IntegrationManager.Instance.AdmobBannerID != string.Empty)
        {
            AndroidAdMobController.instance.Init(IntegrationManager.Instance.AdmobBannerID);
            // Kept in a field so ShowBanner and HideBanner can reach the same lower-left smart
            // banner.
            banner = AndroidAdMobController.instance.CreateAdBanner(TextAnchor.LowerLeft, GADBannerSize.SMART_BANNER);
        }
        if (IntegrationManager.Instance.AdmobInterstetialID != string.Empty)
        {
            AndroidAdMobController.instance.SetInterstisialsUnitID(IntegrationManager.Instance.AdmobInterstetialID);
            AndroidAdMobController.instance.StartInterstitialAd();
            // Loaded right away so the first ShowAdmobInterstetials call has an ad to show.
            AndroidAdMobController.instance.LoadInterstitialAd();
        }
    }
    public void StartHeyzApp()
    {
        if (IntegrationManager.Instance.HeyzappID != string.Empty)
        {
            HeyzapAds.Start(IntegrationManager.Instance.HeyzappID, 0);

            HeyzappFetch();

        }
    }

    public void StartAnalytics()
    {
    }
    public void LogEvents()
    {
    }
    public void StartUnityAds()
    {
        // In test mode, initialization is skipped when the key is empty; outside test mode it runs
        // even with an empty key.
        if (IntegrationManager.Instance.UnityTestAds)
        {
            if (IntegrationManager.Instance.UnityAds != string.Empty)
            {
                Advertisement.Initialize(IntegrationManager.Instance.UnityAds, true);
            }
        }
        else
        {
            Advertisement.Initialize(IntegrationManager.Instance.UnityAds);
        }
    }

    public void ShowBanner()
    {
        if (banner != null)
        {
            banner.Show();
        }
    }
    public void HideBanner()
    {
        if (banner != null)
        {
            banner.Hide();
        }
    }
    public void ShowAdmobInterstetials()
    {
        AndroidAdMobController.Instance.ShowInterstitialAd();
        // Loads the next interstitial right after showing, so a later call has a fresh one.
        AndroidAdMobController.instance.LoadInterstitialAd();
    }

    /// <summary>
    /// Same call as ShowUnityRewardedVideo: both use the default placement.
    /// </summary>
    public void ShowUnityVideo()
    {
        Advertisement.Show();
    }

    public void ShowUnityRewardedVideo()
    {
        Advertisement.Show();
    }
    public void HeyzappFetch()
    {
        // Prefetches both ad kinds so later Show calls can find one ready.
        HZVideoAd.Fetch();
        HZIncentivizedAd.Fetch();
    }
    public void ShowHeyzAppInterstetials()
    {
        HZInterstitialAd.Show();
    }

    public void ShowHeyzAppVideo()
    {
        HZVideoAd.Show();
    }
    public void ShowHeyzAppRewardsVideo()
    {
        HZIncentivizedAd.Show();
    }

    public void LogAnalytics()
    {

    }
    // Update is called once per frame
    void Update()
    {
        if (UnityEngine.Application.loadedLevel == 0)
        {
        }
    }

    public void IncentivizedHeyApp()
    {
        if (HZIncentivizedAd.isAvailable())
        {
            // The listener is attached after show, and its state strings are compared exactly.
            HZIncentivizedAd.show();
            HZIncentivizedAd.setDisplayListener(delegate (string adState, string adTag)
            {
                if (adState.Equals("fetched_failed"))
                {
                    IntegrationManager.Instance.StatusTextChange("HZ FAiled");
                }
                if (adState.Equals("incentivized_result_complete"))
                {
                    IntegrationManager.Instance.StatusTextChange("HZ Complete");
                    GameObject obj = Instantiate(popUp);
                    obj.GetComponent<PopUp>().setPopUp("Congratulation", "You earn 100 coins.", "ok", "Congrats");
                    // The pop-up is parented under the scene object named "StoreRoot", found by
                    // name on each completion, with worldPositionStays false so it keeps its local
                    // layout.
                    obj.transform.SetParent(GameObject.Find("StoreRoot").transform, false);
                    Constants.SetTotalCash(100);



                }

                if (adState.Equals("incentivized_result_incomplete"))
                {
                    IntegrationManager.Instance.StatusTextChange("HZ incomplete");
                }
            });

        }
        else
        {
            IntegrationManager.Instance.StatusTextChange("hz not initialise");
            GameObject obj = Instantiate(popUp);
            obj.GetComponent<PopUp>().setPopUp("Connection", "Check Your wifi Connection.", "Close", "Close");
            // With no ad ready, a connection pop-up goes under "PopUpUIPanel" instead.
            obj.transform.SetParent(GameObject.Find("PopUpUIPanel").transform, false);

            print("hz not initialisec");
        }
        // Runs in both branches, so a new ad is requested whether or not one was shown.
        HZIncentivizedAd.fetch();

    }
    public void showUnityAdRewarded()
    {
        // The result is matched by its enum name as a string, and only the status text changes
        // here.
        Advertisement.Show("rewardedVideoZone", new ShowOptions
        {
            resultCallback = result =>
            {
                if (result.ToString() == "Finished")
                {
                    IntegrationManager.Instance.StatusTextChange("U Finish");

                }
                if (result.ToString() == "Skipped")
                {
                    IntegrationManager.Instance.StatusTextChange("U skip");

                }
                if (result.ToString() == "Failed")
                {
                    IntegrationManager.Instance.StatusTextChange("U Fail");

                }

            }
        });
    }

}
