// Stand-in for the monetization plugin's ad interop (FenveFen.AdsInterop): banner positions and sizes,
// and the ad availability events of its one network, whose ads "load" on the simulated clock.
// Only what the game's scripts call.
using System;
using UnityEngine;

namespace FenveFen
{
    public static class AdsInterop
    {
        public enum AdPosition { Top_Centered, Top_Left, Top_Right, Bottom_Centered, Bottom_Left, Bottom_Right }

        /// <summary>Banner sizes in density-independent pixels, as the names say.</summary>
        public enum AdSize { Standard_banner_320x50, Native_banner_minimal_320x80 }

        /// <summary>(network, available) when a kind of ad becomes ready or stops being ready.</summary>
        public static event Action<string, bool> OnBannerEvent, OnInterstitialEvent, OnNativeEvent, OnRewardedEvent;

        /// <summary>The stand-in's one ad network.</summary>
        public const string Network = "AdMob";
        /// <summary>Seconds an ad takes to load, at start and after an interstitial or rewarded video is shown.</summary>
        public const float LoadSeconds = 1f;

        internal enum Kind { Banner, Interstitial, Native, Rewarded }

        static float s_Clock;
        static readonly float[] s_ReadyAt = new float[4];
        static readonly bool[] s_Ready = new bool[4];

        static AdsInterop()
        {
            Engine.OnTick += Tick;
            Engine.OnReset += Reset;
            Reset();
        }

        static void Reset()
        {
            OnBannerEvent = OnInterstitialEvent = OnNativeEvent = OnRewardedEvent = null;
            s_Clock = 0f;
            for (int k = 0; k < s_Ready.Length; k++)
            {
                s_Ready[k] = false;
                s_ReadyAt[k] = LoadSeconds;
            }
        }

        static void Tick()
        {
            s_Clock += Time.unscaledDeltaTime;
            for (int k = 0; k < s_Ready.Length; k++)
                if (!s_Ready[k] && s_Clock >= s_ReadyAt[k]) SetReady((Kind)k, true);
        }

        internal static bool IsReady(Kind kind) { return s_Ready[(int)kind]; }

        /// <summary>The ad was shown: not ready until the next one loads.</summary>
        internal static void Consume(Kind kind)
        {
            s_ReadyAt[(int)kind] = s_Clock + LoadSeconds;
            SetReady(kind, false);
        }

        static void SetReady(Kind kind, bool ready)
        {
            s_Ready[(int)kind] = ready;
            Action<string, bool> handler = kind == Kind.Banner ? OnBannerEvent : kind == Kind.Interstitial ? OnInterstitialEvent
                : kind == Kind.Native ? OnNativeEvent : OnRewardedEvent;
            if (handler != null) handler(Network, ready);
        }

        /// <summary>The banner's size in screen pixels (a phone-like density from the screen size).</summary>
        internal static Vector2 Pixels(AdSize size)
        {
            string[] dp = size.ToString().Substring(size.ToString().LastIndexOf('_') + 1).Split('x');
            float density = Math.Max(1f, Math.Min(Screen.width, Screen.height) / 360f);
            return new Vector2(int.Parse(dp[0]) * density, int.Parse(dp[1]) * density);
        }

        /// <summary>The point of the screen the banner sits against, as a pivot: (0.5, 1) for Top_Centered.</summary>
        internal static Vector2 Anchor(AdPosition position)
        {
            string name = position.ToString();
            return new Vector2(name.EndsWith("Left") ? 0f : name.EndsWith("Right") ? 1f : 0.5f, name.StartsWith("Top") ? 1f : 0f);
        }
    }
}
