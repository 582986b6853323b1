/*
 * Shows full-screen ads. It prefers a loaded Audience Network interstitial and falls back to the
 * Unity Ads "video" placement. Start requests the first interstitial, and every ShowFullAds call
 * requests a new one afterwards.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using AudienceNetwork;

public class FullAdsManager : MonoBehaviour
{
    private static FullAdsManager instance;
    private InterstitialAd interstitialAd;

    private bool isLoadedFullAds;
    private bool isLoadedFullAdsUnity;

    private string id_facebook_fullads = "YOUR_FACEBOOK_INTERSTITIAL_PLACEMENT_ID";

    // Use this for initialization
    private void Awake()
    {
        // Only the first instance is kept across scene loads, but every copy still initializes
        // Unity Ads and runs Start.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
    }

    private void Start()
    {
        isLoadedFullAds = false;
        isLoadedFullAdsUnity = false;
        LoadFullAds();
    }

    //Full ads
    public void LoadFullAds()
    {
        // The load flag is set only by the DidLoad callback, so ShowFullAds falls back to Unity
        // Ads until that callback fires.
        interstitialAd = new InterstitialAd(id_facebook_fullads);

        interstitialAd.Register(gameObject);
        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = delegate ()
        {
            isLoadedFullAds = true;
        };

        interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
            isLoadedFullAds = false;
            if (Advertisement.IsReady("video"))
            {
                isLoadedFullAdsUnity = true;
            }
            else
            {
                isLoadedFullAdsUnity = false;
            }
        };
        // Initiate a request to load an ad.
        interstitialAd.LoadAd();
    }

    public void ShowFullAds()
    {
        if (isLoadedFullAds)
        {
            interstitialAd.Show();
            // The flag is cleared at once so a second call cannot show the same interstitial again
            // before the reload completes.
            isLoadedFullAds = false;
        }
        else
        {
            if (Advertisement.IsReady("video"))
            {
                Advertisement.Show("video");
            }
        }
        LoadFullAds();
    }
    private void OnDestroy()
    {
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
    }
}
