// Stand-ins for the ad networks that AdvertisingController calls: Unity Ads (UnityEngine.Advertisements),
// AdMob (AndroidAdMobController), StartApp (StartApp.StartAppWrapper) and Vungle. No ad is fetched or
// shown: an ad is ready only once the host says so, and showing a ready one plays it to its end, or to
// where the host has the viewer skip or close it, and reports that through the network's own callback.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        const string DefaultZone = "defaultZone";
        static List<string> readyZones = new List<string>();

        /// <summary>The host: how the viewer ends a shown ad (by default, watched to the end).</summary>
        public static ShowResult ViewerEndsAs = ShowResult.Finished;

        /// <summary>The host: an ad of this placement (null for the default one) has arrived.</summary>
        public static void SetReady(string zone) { readyZones.Add(zone ?? DefaultZone); }
        public static bool IsReady() { return IsReady(null); }
        public static bool IsReady(string zone) { return readyZones.Contains(zone ?? DefaultZone); }
        public static void Show() { Show(null, null); }
        public static void Show(string zone, ShowOptions options)
        {
            bool ready = readyZones.Remove(zone ?? DefaultZone);
            Debug.Log("Unity Ads: " + (zone ?? DefaultZone) + (ready ? " played" : " not ready"));
            if (options != null && options.resultCallback != null) options.resultCallback(ready ? ViewerEndsAs : ShowResult.Failed);
        }
        internal static void Reset() { readyZones.Clear(); ViewerEndsAs = ShowResult.Finished; }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public enum AdMode { AUTOMATIC, REWARDED_VIDEO }
        public interface VideoListener { void onVideoCompleted(); }

        static VideoListener listener;
        static bool initialized, requested, loaded;

        public static void init() { initialized = true; }
        public static void setVideoListener(VideoListener videoListener) { listener = videoListener; }
        public static void loadAd(AdMode mode) { requested = initialized; }

        /// <summary>The host: the ad that was asked for has arrived.</summary>
        public static void AdArrived() { loaded = requested; }
        public static void showAd()
        {
            if (!loaded) return;
            loaded = requested = false;
            Debug.Log("StartApp: video played");
            if (listener != null) listener.onVideoCompleted();
        }
        internal static void Reset() { listener = null; initialized = requested = loaded = false; }
    }
}

public enum GADInAppResolution { RESOLUTION_SUCCESS, RESOLUTION_FAILURE, RESOLUTION_CANCELED }

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public event Action OnInterstitialLoaded, OnInterstitialOpened;
    public event Action<string> OnAdInAppRequest;
    bool requested, loaded;

    public void Init(string adUnitId) { Debug.Log("AdMob: init " + adUnitId); }
    public void AddKeyword(string keyword) { }
    public void TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { }
    public void LoadInterstitialAd() { requested = true; }

    /// <summary>The host: the interstitial that was asked for has arrived.</summary>
    public void InterstitialArrived()
    {
        if (!requested) return;
        loaded = true;
        if (OnInterstitialLoaded != null) OnInterstitialLoaded();
    }

    public void ShowInterstitialAd()
    {
        if (!loaded) return;
        loaded = requested = false;
        Debug.Log("AdMob: interstitial played");
        if (OnInterstitialOpened != null) OnInterstitialOpened();
    }

    /// <summary>The host: the ad asks for an in-app purchase.</summary>
    public void InAppRequest(string productId) { if (OnAdInAppRequest != null) OnAdInAppRequest(productId); }
    public void RecordInAppResolution(GADInAppResolution resolution) { Debug.Log("AdMob: in-app resolution " + resolution); }
}

public static class VungleAndroid
{
    public static void init(string appId) { Debug.Log("Vungle: init " + appId); }
    public static void playAd(bool incentivized, string user) { Vungle.Play(); }
}

public static class VungleAndroidManager
{
    public static event Action onCachedAdAvailableEvent;

    /// <summary>The host: an ad has been cached.</summary>
    public static void AdCached()
    {
        Vungle.cached = true;
        if (onCachedAdAvailableEvent != null) onCachedAdAvailableEvent();
    }
    internal static void Reset() { onCachedAdAvailableEvent = null; }
}

public static class Vungle
{
    public static event Action onAdEndedEvent;
    public static event Action<double, double> onAdViewedEvent;
    internal static bool cached;
    const double AdSeconds = 30;

    /// <summary>The host: after how many seconds the viewer closes an ad (by default, never).</summary>
    public static double ViewerClosesAfter = double.PositiveInfinity;

    internal static void Play()
    {
        if (!cached) return;
        cached = false;
        Debug.Log("Vungle: ad played");
        if (onAdViewedEvent != null) onAdViewedEvent(Math.Min(ViewerClosesAfter, AdSeconds), AdSeconds);
        if (onAdEndedEvent != null) onAdEndedEvent();
    }
    internal static void Reset()
    {
        onAdEndedEvent = null;
        onAdViewedEvent = null;
        cached = false;
        ViewerClosesAfter = double.PositiveInfinity;
        VungleAndroidManager.Reset();
    }
}
