// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad network; every load succeeds at once and a
// shown ad prints a line and runs its events through to the close.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { Debug.Log("[ads] initialized"); }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.position = position; }

        public void LoadAd(AdRequest request) { Debug.Log("[ads] banner shown at the " + position.ToString().ToLower()); }
    }

    /// <summary>Shown once and closed, then not loaded until loaded again.</summary>
    public class InterstitialAd
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Debug.Log("[ads] interstitial shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Releases the ad: it is no longer loaded and its loaded and closed handlers are dropped.</summary>
        public void Destroy()
        {
            loaded = false;
            OnAdLoaded = OnAdClosed = null;
            Debug.Log("[ads] interstitial destroyed");
        }
    }

    /// <summary>Show runs opening, started, rewarded and closed in that order, and the video is then used up.</summary>
    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        bool loaded, skipNext;

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        /// <summary>The next video is closed before its reward, as a viewer who skips it would.</summary>
        public void SkipNextVideo() { skipNext = true; }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            bool skipped = skipNext;
            skipNext = false;
            Debug.Log("[ads] rewarded video shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (skipped)
                Debug.Log("[ads] rewarded video skipped");
            else
                OnAdRewarded?.Invoke(this, new Reward { Type = "diamonds", Amount = 10 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
