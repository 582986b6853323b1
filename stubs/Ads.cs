// Stand-ins for the ad networks (UnityEngine.Advertisements and AudienceNetwork): not the SDKs, and no ads.
// The Audience Network stand-in never loads an ad; the Unity Ads stand-in is always ready and every show
// finishes at once (the game going to the background meanwhile), so the game's rewards run as after a watched ad.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId) { }
        public static bool IsReady() => true;
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId) => Show(placementId, null);
        public static void Show(string placementId, ShowOptions options)
        {
            // As on a phone, the game goes to the background while the ad plays.
            Debug.Log("[ads] shown: " + (placementId ?? "default"));
            Engine.Broadcast("OnApplicationPause", true);
            options?.resultCallback?.Invoke(ShowResult.Finished);
            Engine.Broadcast("OnApplicationPause", false);
        }
    }
}

namespace AudienceNetwork
{
    public delegate void FBAdDelegate();
    public delegate void FBAdErrorDelegate(string error);

    public abstract class AdBase : IDisposable
    {
        public string placementId;
        protected AdBase(string placementId) { this.placementId = placementId; }
        public void Register(GameObject gameObject) { }
        public void Dispose() { }
    }

    /// <summary>Never loads: LoadAd reports that no ad is to be had.</summary>
    public class InterstitialAd : AdBase
    {
        public FBAdDelegate InterstitialAdDidLoad;
        public FBAdErrorDelegate InterstitialAdDidFailWithError;
        public InterstitialAd(string placementId) : base(placementId) { }
        public bool LoadAd() { InterstitialAdDidFailWithError?.Invoke("no fill"); return true; }
        public bool Show() => false;
    }

    /// <summary>Never loads: LoadAd reports that no ad is to be had.</summary>
    public class RewardedVideoAd : AdBase
    {
        public FBAdDelegate RewardedVideoAdDidLoad, rewardedVideoAdComplete;
        public FBAdErrorDelegate RewardedVideoAdDidFailWithError;
        public RewardedVideoAd(string placementId) : base(placementId) { }
        public bool LoadAd() { RewardedVideoAdDidFailWithError?.Invoke("no fill"); return true; }
        public bool Show() => false;
    }
}
