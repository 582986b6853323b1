/*
 * Handles both interstitial and rewarded ads from Audience Network and Unity Ads behind one
 * singleton. Start initializes Unity Ads and requests one Audience Network ad of each kind. Each
 * show call prefers the loaded Audience Network ad, falls back to Unity Ads, and then requests a
 * new Audience Network ad. Rewarded shows take the reward as a callback stored in rewarded, count
 * views in GameManager's ground data, and log an ads_show or ads_fail event labelled by
 * labelIndex.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using AudienceNetwork;

public class AdsControl : MonoBehaviour
{
    public static AdsControl Instance = null;
    public static int idRewarded;
    private RewardedVideoAd rewardedVideoAd;

    private bool isLoadedRewarded;
    private bool isLoadedRewardedUnity;

    /// <summary>
    /// Holds the reward for the current rewarded show. The Audience Network completion delegate
    /// invokes it, so it must be set before Show is called.
    /// </summary>
    public System.Action rewarded;


    private InterstitialAd interstitialAd;

    private bool isLoadedFullAds;

    /// <summary>
    /// showAdsthuong resets this to zero after every call, whether or not an ad was shown.
    /// </summary>
    public int indexAds;
    int countAds;

    public string id_facebook_fullads = "YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID";
    public string id_facebook_rewarded = "YOUR_FACEBOOK_REWARDED_PLACEMENT_ID";

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Every new instance replaces Instance and is kept across scene loads, with no check for
        // an existing one.
        Instance = this;

        print(indexAds);
    }

    // Use this for initialization
    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        isLoadedFullAds = false;
        LoadFullAds();

        isLoadedRewarded = false;
        isLoadedRewardedUnity = false;
        LoadRewardedVideoAds();
    }

    //Full ads
    public void LoadFullAds()
    {
        interstitialAd = new InterstitialAd(id_facebook_fullads);

        interstitialAd.Register(gameObject);
        Debug.Log("====> Load Facebook ads");
        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = delegate ()
        {
            isLoadedFullAds = true;
            Debug.Log("Load Facebook ads completed");
        };

        interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
            isLoadedFullAds = false;
            Debug.Log("Load Facebook ads error");
        };
        // Initiate a request to load an ad.
        interstitialAd.LoadAd();
    }

    /// <summary>
    /// Both networks are skipped while dataConfig.buyFullAds is true, but indexAds is always reset.
    /// </summary>
    public void showAdsthuong()
    {
        if (GameManager.Instance.dataConfig.buyFullAds == false)
        {
            if (isLoadedFullAds)
            {
                interstitialAd.Show();
                isLoadedFullAds = false;
            }
            else
            {
                if (Advertisement.IsReady("video"))
                {
                    Advertisement.Show("video");
                }
            }
            // A new interstitial is requested after each show attempt, even when neither network
            // had an ad.
            LoadFullAds();
        }
        indexAds = 0;
    }

    //Rewarded Ads
    public void LoadRewardedVideoAds()
    {
        // Each call replaces the held rewarded ad and attaches the three delegates again. The
        // completion delegate reads the rewarded field when the view completes, not when the ad
        // loads.
        rewardedVideoAd = new RewardedVideoAd(id_facebook_rewarded);

        // Register the videoAd with the manager, and set up callbacks after an ad
        // has successfully loaded.
        rewardedVideoAd.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.


        rewardedVideoAd.RewardedVideoAdDidLoad = delegate ()
        {
            isLoadedRewarded = true;
        };

        rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error)
        {
            isLoadedRewarded = false;
            if (Advertisement.IsReady("rewardedVideo"))
            {
                isLoadedRewardedUnity = true;
            }
            else
            {
                isLoadedRewardedUnity = false;
            }
        };
        rewardedVideoAd.rewardedVideoAdComplete = delegate ()
        {
            rewarded.Invoke();

        };

        // Initiate a request to load an ad.
        rewardedVideoAd.LoadAd();
    }
    /// <summary>
    /// labelIndex sets the event label: 0 rain, 1 high, 2 harvest, 3 x2Open, 4 loadai, 5 reloadMission,
    /// 6 buyAdsMission, 7 x2DropExp; any other value logs nothing. On the Audience Network path,
    /// the ShowAds flag, the view count and ads_show are recorded as soon as Show is called, and
    /// the reward waits for the completion delegate. On the Unity Ads path, all of these and the
    /// reward happen only when the result is Finished.
    /// </summary>
    public void showAdsRewarded(System.Action action, int labelIndex)
    {
        // The action is stored before either path runs so the Audience Network completion delegate
        // sees this call's action.
        rewarded = action;
        if (isLoadedRewarded)
        {
            rewardedVideoAd.Show();

            if (isLoadedRewarded == true)
            {
                GameManager.Instance.ShowAds = true;
                rewarded = action;
                GameManager.Instance.listGroundData.countAds++;

                switch (labelIndex)
                {
                    case 0:
                        GameManager.Instance.LogEventAds("ads_show", "rain");
                        break;
                    case 1:
                        GameManager.Instance.LogEventAds("ads_show", "high");
                        break;
                    case 2:
                        GameManager.Instance.LogEventAds("ads_show", "harvest");
                        break;
                    case 3:
                        GameManager.Instance.LogEventAds("ads_show", "x2Open");
                        break;
                    case 4:
                        GameManager.Instance.LogEventAds("ads_show", "loadai");
                        break;
                    case 5:
                        GameManager.Instance.LogEventAds("ads_show", "reloadMission");
                        break;
                    case 6:
                        GameManager.Instance.LogEventAds("ads_show", "buyAdsMission");
                        break;
                    case 7:
                        GameManager.Instance.LogEventAds("ads_show", "x2DropExp");

                        break;
                }
            }
            // The flag is cleared so the same loaded ad is not shown twice before the reload below
            // finishes.
            isLoadedRewarded = false;

        }
        else
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                Advertisement.Show("rewardedVideo", new ShowOptions()
                {
                    resultCallback = (result) =>
                    {
                        // The result is compared by its enum name, so only ShowResult.Finished
                        // grants the reward. Skipped or failed views do nothing.
                        if (result.ToString() == "Finished")
                        {
                            action();
                            Debug.Log("adsRewarded");
                            GameManager.Instance.ShowAds = true;
                            rewarded = action;
                            GameManager.Instance.listGroundData.countAds++;
                            switch (labelIndex)
                            {
                                case 0:
                                    GameManager.Instance.LogEventAds("ads_show", "rain");
                                    break;
                                case 1:
                                    GameManager.Instance.LogEventAds("ads_show", "high");
                                    break;
                                case 2:
                                    GameManager.Instance.LogEventAds("ads_show", "harvest");
                                    break;
                                case 3:
                                    GameManager.Instance.LogEventAds("ads_show", "x2Open");
                                    break;
                                case 4:
                                    GameManager.Instance.LogEventAds("ads_show", "loadai");
                                    break;
                                case 5:
                                    GameManager.Instance.LogEventAds("ads_show", "reloadMission");
                                    break;
                                case 6:
                                    GameManager.Instance.LogEventAds("ads_show", "buyAdsMission");
                                    break;
                                case 7:
                                    GameManager.Instance.LogEventAds("ads_show", "x2DropExp");

                                    break;
                            }
                        }
                    }
                });
            }
            else
            {
                // With neither network ready, the player sees a notice and hears goldReachClip[2],
                // ads_fail is logged for the slot, and action is never called.
                GameManager.Instance.uIControl.ShowNoti(GameManager.Instance.uIControl.likeSpr, "Video not available!", 0);
                GameManager.Instance.audioControl.GoldReach(2);

                switch (labelIndex)
                {
                    case 0:
                        GameManager.Instance.LogEventAds("ads_fail", "rain");
                        break;
                    case 1:
                        GameManager.Instance.LogEventAds("ads_fail", "high");
                        break;
                    case 2:
                        GameManager.Instance.LogEventAds("ads_fail", "harvest");
                        break;
                    case 3:
                        GameManager.Instance.LogEventAds("ads_fail", "x2Open");
                        break;
                    case 4:
                        GameManager.Instance.LogEventAds("ads_fail", "loadai");
                        break;
                    case 5:
                        GameManager.Instance.LogEventAds("ads_fail", "reloadMission");
                        break;
                    case 6:
                        GameManager.Instance.LogEventAds("ads_fail", "buyAdsMission");
                        break;
                    case 7:
                        GameManager.Instance.LogEventAds("ads_fail", "x2DropExp");
                        break;
                }
            }

        }
        // This runs after every call, so even a failed attempt starts a new Audience Network
        // request.
        LoadRewardedVideoAds();

    }

    /// <summary>
    /// Returns true when either the Unity Ads rewarded placement or a loaded Audience Network
    /// rewarded ad is ready.
    /// </summary>
    public bool IsReady()
    {
        if (Advertisement.IsReady("rewardedVideo") || isLoadedRewarded)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Disposes whichever Audience Network ads are held when the object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }

        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Dispose();
        }
    }
}
