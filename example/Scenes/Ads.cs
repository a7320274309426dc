/*
 * Builds the ads scene on one canvas with three parts. First, a demo panel whose two toggles are
 * handed to AdsDemo and whose buttons call AdsDemo's methods by name. Second, a status panel where
 * AdEventsGUI gets a toggle prefab and four holders, one per kind of ad. Third, an empty banner
 * panel carrying BannerPanelController.
 */
using FenveFen;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>
    /// Wraps a 60x60 image in a Toggle, setting its starting state through the serialized m_IsOn
    /// and making the image its target graphic.
    /// </summary>
    static Toggle Toggle(string name, GameObject parent, bool on, float x = 0, float y = 0)
    {
        Image img = Image(name, parent, x, y, 60, 60);
        return Add<Toggle>(img.gameObject, "m_IsOn", on, "targetGraphic", img);
    }

    /// <summary>The ads demo panel (toggles and buttons), the ad status panel (a toggle per network and kind of ad)
    /// and the banner panel, in one scene.</summary>
    [Scene("AdsDemo")]
    static void AdsDemo()
    {
        GameObject canvas = Canvas();
        GameObject demoPanel = Ui("AdsDemo", canvas, -500, 0, 800, 800);
        AdsDemo demo = Add<AdsDemo>(demoPanel, "banner_toggle", Toggle("Banner", demoPanel, true, -200, 350), "home_toggle", Toggle("Home", demoPanel, false, 200, 350));
        string[] methods = { "ShowBanner", "HideBanner", "ShowInterstitial", "ShowRewarded",
            "MoveAdsToTopLeft", "MoveAdsToTop", "MoveAdsToTopRight", "MoveAdsToBottomLeft", "MoveAdsToBottom", "MoveAdsToBottomRight" };
        // Buttons go two per row, even indices at x -150 and odd at 150, each row 100 lower than
        // the last from y 250; MoveAdsToTop (index 5) lands at (150, 50).
        for (int i = 0; i < methods.Length; i++) Button(methods[i], demoPanel, demo, methods[i], null, i % 2 == 0 ? -150 : 150, 250 - 100 * (i / 2));

        GameObject statusPanel = Ui("AdStatus", canvas, 500, 0, 800, 800);
        // The prefab toggle is built with no parent, and its empty label sits 100 to its right.
        GameObject prefab = Engine.Prefab(() =>
        {
            Toggle t = Toggle("NetworkToggle", null, false);
            Label("Label", t.gameObject, "", 100, 0);
            return t.gameObject;
        });
        Add<AdEventsGUI>(statusPanel, "toggle_prefab", prefab, "banner_holder", Ui("Banner", statusPanel, 0, 300).transform,
            "native_holder", Ui("Native", statusPanel, 0, 100).transform, "interstitial_holder", Ui("Interstitial", statusPanel, 0, -100).transform,
            "rewarded_holder", Ui("Rewarded", statusPanel, 0, -300).transform);

        // The banner panel has zero size and sits at y -500.
        Ui("BannerPanel", canvas, 0, -500, 0, 0).AddComponent<BannerPanelController>();
    }
}
