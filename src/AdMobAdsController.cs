/*
 * Initializes the mobile ads SDK when the component starts and keeps three ad formats ready: a
 * bottom banner, an interstitial and a rewarded video. Awake publishes the component through the
 * static Instance, so other scripts such as the continue-game panel can ask it to show ads. Start
 * must run before ShowAdMobInterstitials is called, because Start creates the interstitial that
 * method reads. Each show call either plays a loaded ad or requests a new one in its place. The
 * close handlers queue the next load so a fresh ad is ready for the next show. While a rewarded
 * video is open, game time is frozen and music is muted.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}

public class AdMobAdsController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the component that woke most recently, so a later Awake replaces it.
    /// </summary>
    static AdMobAdsController instance;
    InterstitialAd interstitial;
    BannerView bannerView;
    int adCounter;

    public static AdMobAdsController Instance
    {
        get
        {
            return instance;
        }
    }

    public int AdCounter
    {
        get
        {
            return adCounter;
        }

        set
        {
            adCounter = value;
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        string appId = "YOUR_ADMOB_APP_ID";

        // Initialization comes before any load request made below.
        MobileAds.Initialize(appId);

        // Ad Events to be handled
        RewardBasedVideoAd.Instance.OnAdLoaded += HandleRewardBasedVideoLoaded;
        RewardBasedVideoAd.Instance.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        RewardBasedVideoAd.Instance.OnAdOpening += HandleRewardBasedVideoOpened;
        RewardBasedVideoAd.Instance.OnAdStarted += HandleRewardBasedVideoStarted;
        RewardBasedVideoAd.Instance.OnAdClosed += HandleRewardBasedVideoClosed;
        RewardBasedVideoAd.Instance.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // Loads all three formats at start-up so the first show call can find an ad ready once
        // loading has finished.
        RequestAdMobBannerAd();
        RequestAdMobFullscreenAds();
        RequestRewardBasedVideo();
    }

    public void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the rewarded video ad with the request.
        RewardBasedVideoAd.Instance.LoadAd(request, adUnitId);
    }

    public bool IsAdmobRewardedVideoLoaded()
    {
        return RewardBasedVideoAd.Instance.IsLoaded();
    }

    /// <summary>
    /// If no video is loaded, this call shows nothing and only starts a load, so the caller has to
    /// try again later.
    /// </summary>
    public void ShowAdmobRewardBasedVideo()
    {
        if (RewardBasedVideoAd.Instance.IsLoaded())
        {
            RewardBasedVideoAd.Instance.Show();
        }
        else
        {
            RequestRewardBasedVideo();
        }
    }

    public void ShowAdMobInterstitials()
    {
        // interstitial stays null until RequestAdMobFullscreenAds has run, which first happens in
        // Start.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            RequestAdMobFullscreenAds();
        }
    }

    void RequestAdMobBannerAd()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    void RequestAdMobFullscreenAds()
    {
        // Initialize an InterstitialAd.
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Release the previous interstitial before it is replaced.
        if (interstitial != null)
        {
            // The old ad is released before the field points at a new one; the handlers below are
            // attached to each new object, because the old object's subscriptions do not carry
            // over.
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd(adUnitId);
        // Called when an ad request has successfully loaded.

        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received.");
        // Reloads after every close so the next ShowAdMobInterstitials finds a fresh ad.
        RequestAdMobFullscreenAds();
    }

    public void HandleInterstitialFailedToLoad(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitial Load Failed event received.");

    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                               + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
        SoundManager.Instance.EnableGameMusic(false);
        // A timeScale of 0 halts time-scaled updates while the video covers the game;
        // HandleRewardBasedVideoClosed sets it back to 1 and turns the music on again.
        Time.timeScale = 0f;
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
        Time.timeScale = 1f;
        SoundManager.Instance.EnableGameMusic(true);
        // Requests the next video right after close so a later ShowAdmobRewardBasedVideo can find
        // one loaded.
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }
}
