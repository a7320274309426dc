/*
 * Keeps one listener alive across scenes that records AdsInterop availability events for banner,
 * interstitial, native and rewarded ads. Each format has its own dictionary keyed by network name.
 * Each of the four handlers tags its event with an EventSource and hands it to AdEvent, which
 * stores the latest value and rebroadcasts it through OnAdEvent. GetSrcReady answers whether any
 * network currently reports a format as available.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenveFen
{
    public class AdEventsListener : MonoBehaviour
    {

        public enum EventSource { Banner, Interstitial, Rewarded, Native }
        /// <summary>
        /// A public static field rather than an event, so any code can assign or invoke it as well
        /// as subscribe.
        /// </summary>
        public static System.Action<string, EventSource, bool> OnAdEvent;

        public static AdEventsListener Instance;

        Dictionary<string, bool> banner_ready = new Dictionary<string, bool>();
        Dictionary<string, bool> interstitial_ready = new Dictionary<string, bool>();
        Dictionary<string, bool> native_ready = new Dictionary<string, bool>();
        Dictionary<string, bool> rewarded_ready = new Dictionary<string, bool>();

        void Awake()
        {
            // The first instance wins and subscribes. Later ones are destroyed without
            // subscribing, so AdsInterop events are recorded by one listener only.
            if (Instance == null)
            {
                Instance = this;

                DontDestroyOnLoad(gameObject);
                Subscribe();
            }
            else
            {
                Debug.LogWarning("Not allowed multiple instances of AdEventsListener");
                Destroy(gameObject);
            }
        }

        void Subscribe()
        {
            AdsInterop.OnBannerEvent += AdsInterop_OnBannerEvent;
            AdsInterop.OnInterstitialEvent += AdsInterop_OnInterEvent;
            AdsInterop.OnNativeEvent += AdsInterop_OnNativeEvent;
            AdsInterop.OnRewardedEvent += AdsInterop_OnRewardedEvent;
        }

        void Unsubscribe()
        {
            AdsInterop.OnBannerEvent -= AdsInterop_OnBannerEvent;
            AdsInterop.OnInterstitialEvent -= AdsInterop_OnInterEvent;
            AdsInterop.OnNativeEvent -= AdsInterop_OnNativeEvent;
            AdsInterop.OnRewardedEvent -= AdsInterop_OnRewardedEvent;
        }

        private void AdsInterop_OnRewardedEvent(string net, bool available)
        {
            AdEvent(net, EventSource.Rewarded, available);
        }

        private void AdsInterop_OnNativeEvent(string net, bool available)
        {
            AdEvent(net, EventSource.Native, available);          
        }

        private void AdsInterop_OnInterEvent(string net, bool available)
        {
            AdEvent(net, EventSource.Interstitial, available);           
        }

        private void AdsInterop_OnBannerEvent(string net, bool available)
        {
            AdEvent(net, EventSource.Banner, available);            
        }


        void AdEvent(string net, EventSource src, bool available)
        {
            Dictionary<string, bool> adReady = GetAdReady(src);

            // Insert or overwrite: only the last reported value per network is kept.
            if (!adReady.ContainsKey(net))
            {
                adReady.Add(net, available);
            }
            else
            {
                adReady[net] = available;
            }

            if (OnAdEvent != null)
                OnAdEvent(net, src, available);
        }

        /// <summary>
        /// An empty dictionary, with no events yet for that format, gives false.
        /// </summary>
        public bool GetSrcReady(EventSource src)
        {
            bool isAvailable = false;
            Dictionary<string, bool> adReady = GetAdReady(src);

            foreach (KeyValuePair<string, bool> kvp in adReady)
            {
                if (kvp.Value == true)
                {
                    isAvailable = true;
                    break;
                }
            }

            return isAvailable;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers' changes alter the stored state. A
        /// value outside the four cases gets a new empty dictionary.
        /// </summary>
        public Dictionary<string, bool> GetAdReady(EventSource src)
        {
            Dictionary<string, bool> adReady = new Dictionary<string, bool>();

            switch (src)
            {
                case EventSource.Banner: adReady = banner_ready; break;
                case EventSource.Interstitial: adReady = interstitial_ready; break;
                case EventSource.Native: adReady = native_ready; break;
                case EventSource.Rewarded: adReady = rewarded_ready; break;
            }

            return adReady;
        }
    }
}
