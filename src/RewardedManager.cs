/*
 * Shows rewarded videos. It prefers a loaded Audience Network ad and falls back to the Unity Ads
 * "rewardedVideo" placement. A completed view from either network is sent to RewardedHere. The
 * caller's reward type is stored in the static idRewarded before any show, and a new Audience
 * Network ad is requested after every show attempt.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using AudienceNetwork;

public class RewardedManager : MonoBehaviour
{
    public static RewardedManager instance = null;

    /// <summary>
    /// ShowRewardedVideoAds sets this to the caller's idtype on every call, even when neither
    /// network could show an ad.
    /// </summary>
    public static int idRewarded; 
    private RewardedVideoAd rewardedVideoAd;

    private bool isLoadedRewarded;
    public bool isLoadedRewardedUnity;
    public string id_facebook_rewarded = "YOUR_FACEBOOK_REWARDED_PLACEMENT_ID_2";

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        isLoadedRewarded = false;
        isLoadedRewardedUnity = false;

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        LoadRewardedVideoAds();
    }

    //Rewarded Ads
    public void LoadRewardedVideoAds()
    {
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
            // On failure only the Unity flag is refreshed. ShowRewardedVideoAds checks Unity Ads
            // readiness again on its own before falling back.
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
        // The Audience Network path grants the reward only through this completion delegate, not
        // when Show is called.
        rewardedVideoAd.rewardedVideoAdComplete = delegate ()
        {
            RewardedHere();

        };

        // Initiate a request to load an ad.
        rewardedVideoAd.LoadAd();
    }

    public void ShowRewardedVideoAds(int idtype)
    {
        idRewarded = idtype;

        if (isLoadedRewarded)
        {
            rewardedVideoAd.Show();
            isLoadedRewarded = false;
        }
        else
        {
            string placement = "rewardedVideo";
            if (Advertisement.IsReady(placement))
            {
                Advertisement.Show(placement, new ShowOptions()
                {
                    resultCallback = HandleShowResult
                });
            }
        }
        LoadRewardedVideoAds();
    }
    /// <summary>
    /// Only a Finished result grants the reward. Skipped and Failed results fall through the switch
    /// and do nothing.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    RewardedHere();
                    break;
                }
        }
    }
    public void RewardedHere()
    {
    }
    private void OnDestroy()
    {
        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Dispose();
        }
    }
}
