// Stand-in for the monetization plugin's ad manager (ManagerGoogle) and its banner listener
// (BannerListener): small and native banners shown, hidden and moved, interstitial and rewarded
// video shown when their network has them ready, the no-ads state. Only what the game's scripts call.
using System;
using System.Collections.Generic;
using FenveFen;
using UnityEngine;

public class ManagerGoogle
{
    sealed class Banner
    {
        public string name;
        public bool shown;
        public AdsInterop.AdPosition position = AdsInterop.AdPosition.Bottom_Centered;
        public AdsInterop.AdSize size;
    }

    static ManagerGoogle s_Instance;

    /// <summary>Raised with IsAdmobEnabled() when it changes (false once the no-ads purchase is paid).</summary>
    public static event Action<bool> OnAdsEnabled;

    readonly Banner small = new Banner { name = "small banner", size = AdsInterop.AdSize.Standard_banner_320x50 };
    readonly Banner native = new Banner { name = "native banner", size = AdsInterop.AdSize.Native_banner_minimal_320x80 };
    Banner last; // the banner last shown or moved

    static ManagerGoogle()
    {
        Engine.OnReset += () =>
        {
            s_Instance = null;
            OnAdsEnabled = null;
        };
    }

    public static ManagerGoogle Instance
    {
        get { return s_Instance ?? (s_Instance = new ManagerGoogle()); }
    }

    public bool IsAdmobEnabled() { return !BillingManager.Instance.IsPaid(BillingManager.Products.SKU_ADMOB); }

    public void ShowSmallBanner(bool isHome) { Show(small); }
    public void ShowNativeBanner(bool isHome) { Show(native); }
    public void HideSmallBanner(bool destroy) { Hide(small); }
    public void HideNativeBanner(bool destroy) { Hide(native); }
    public void RefreshSmallBanner(AdsInterop.AdPosition position, AdsInterop.AdSize size) { Move(small, position, size); }
    public void RefreshNativeBanner(AdsInterop.AdPosition position, AdsInterop.AdSize size) { Move(native, position, size); }

    /// <summary>Where the small banner is (or would be) shown.</summary>
    public AdsInterop.AdPosition GetAdPos() { return small.position; }

    /// <summary>The interstitial, when ads are on and the network has one ready.</summary>
    public void ShowFullscreenBanner(bool isHome, bool force)
    {
        if (!IsAdmobEnabled()) Engine.Log("ad", "interstitial not shown: ads are off");
        else ShowFullscreen(AdsInterop.Kind.Interstitial, "interstitial");
    }

    /// <summary>The rewarded video, when the network has one ready (the no-ads purchase leaves it on).</summary>
    public void ShowRewardedVideoAd(bool isHome) { ShowFullscreen(AdsInterop.Kind.Rewarded, "rewarded video"); }

    static void ShowFullscreen(AdsInterop.Kind kind, string name)
    {
        if (!AdsInterop.IsReady(kind))
        {
            Engine.Log("ad", name + " not ready");
            return;
        }
        Engine.Log("ad", name + " shown");
        AdsInterop.Consume(kind);
        Engine.Log("ad", name + " closed");
    }

    void Show(Banner b)
    {
        if (!IsAdmobEnabled())
        {
            Engine.Log("ad", b.name + " not shown: ads are off");
            return;
        }
        b.shown = true;
        last = b;
        Engine.Log("ad", b.name + " shown at " + b.position);
        BannerListener.UpdateAll();
    }

    void Hide(Banner b)
    {
        if (!b.shown) return;
        b.shown = false;
        Engine.Log("ad", b.name + " hidden");
        BannerListener.UpdateAll();
    }

    void Move(Banner b, AdsInterop.AdPosition position, AdsInterop.AdSize size)
    {
        b.position = position;
        b.size = size;
        last = b;
        Engine.Log("ad", b.name + " moved to " + position + " (" + size + ")");
        if (b.shown) BannerListener.UpdateAll();
    }

    /// <summary>The shown banner's size in pixels and its anchor; size zero when no banner is shown.</summary>
    internal void GetBanner(out Vector2 size, out Vector2 anchor)
    {
        Banner b = last ?? small;
        if (!b.shown && (small.shown || native.shown)) b = small.shown ? small : native;
        size = b.shown ? AdsInterop.Pixels(b.size) : Vector2.zero;
        anchor = AdsInterop.Anchor(b.position);
    }

    /// <summary>The no-ads purchase was paid: banners go and the change is announced.</summary>
    internal void AdsTurnedOff()
    {
        Hide(small);
        Hide(native);
        Engine.Log("ad", "ads are off");
        if (OnAdsEnabled != null) OnAdsEnabled(IsAdmobEnabled());
    }
}

/// <summary>A component told the shown banner's size (pixels) and anchor whenever it is shown, moved or hidden.</summary>
public abstract class BannerListener : MonoBehaviour
{
    static readonly List<BannerListener> s_Listeners = new List<BannerListener>();

    static BannerListener()
    {
        Engine.OnReset += s_Listeners.Clear;
    }

    protected abstract void BannerUpdated(Vector2 size, Vector2 anchor);

    protected virtual void OnEnable()
    {
        s_Listeners.Add(this);
        UpdateBannerPanel();
    }

    protected virtual void OnDisable()
    {
        s_Listeners.Remove(this);
    }

    /// <summary>Asks again for the shown banner's size and anchor.</summary>
    public void UpdateBannerPanel()
    {
        Vector2 size, anchor;
        ManagerGoogle.Instance.GetBanner(out size, out anchor);
        BannerUpdated(size, anchor);
    }

    internal static void UpdateAll()
    {
        foreach (BannerListener l in s_Listeners.ToArray()) l.UpdateBannerPanel();
    }
}
