// Stand-in for the Google Mobile Ads Unity plugin (namespace GoogleMobileAds.Api): the rewarded
// video ad, the ad request builder and AdSize. Only what the game's scripts call.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public bool? TagForChildDirectedTreatment { get; private set; }

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder TagForChildDirectedTreatment(bool tag)
            {
                request.TagForChildDirectedTreatment = tag;
                return this;
            }

            /// <summary>
            /// The key and value are dropped here; the plugin adds them to the request as extras.
            /// </summary>
            public Builder AddExtra(string key, string value) { return this; }

            public AdRequest Build() { return request; }
        }
    }

    public class AdSize { }

    public class Reward : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>The rewarded video: a load makes it ready at once; showing it opens, rewards and closes it.</summary>
    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd s_Instance;
        bool loaded;

        static RewardBasedVideoAd()
        {
            Engine.OnReset += () => s_Instance = null;
        }

        public static RewardBasedVideoAd Instance
        {
            get { return s_Instance ?? (s_Instance = new RewardBasedVideoAd()); }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable 67 // the stand-in's video never leaves the application
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 67
        public event EventHandler<Reward> OnAdRewarded;

        /// <summary>
        /// adUnitId is ignored, and any request that is not null loads at once, raising OnAdLoaded
        /// before this returns; the plugin loads over the network and raises it later.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (request == null)
            {
                if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "no ad request" });
                return;
            }
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded)
            {
                Engine.Log("ad", "rewarded video not loaded");
                return;
            }
            loaded = false;
            Engine.Log("ad", "rewarded video shown");
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
            Engine.Log("ad", "rewarded video closed");
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
