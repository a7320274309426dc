/*
 * Tests drive the map, its ambient animations, the item shop, coin shop, ads demo and push service
 * through the host's typed commands. They then check the log, PlayerPrefs values and the state,
 * text, colour or Spine animation of objects looked up by path. Every test starts from the fresh
 * game built by the base constructor, and Prefs seeds stars and flags before a scene loads so that
 * the scene reads them when it starts. The nested News class passes a setup action to the base
 * constructor, so a news post and a data listener are in place when the game starts.
 */
using System.Linq;
using FenveFen;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Map, map ambience, shop, coin shop, ads and push news.</summary>
public class MapShopTests : GameTest
{
    /// <summary>
    /// Arguments alternate key and value; an odd count throws IndexOutOfRangeException on the last
    /// key, and a non-string key or non-int value throws InvalidCastException.
    /// </summary>
    static void Prefs(params object[] keysAndValues)
    {
        for (int i = 0; i < keysAndValues.Length; i += 2) PlayerPrefs.SetInt((string)keysAndValues[i], (int)keysAndValues[i + 1]);
    }

    static bool On(string path) { return Find(path).activeSelf; }
    static string Text(string path) { return Find(path).GetComponent<Text>().text; }
    static string Anim(string path) { return Find(path).GetComponent<SkeletonAnimation>().state.GetCurrent(0).animation.name; }

    [Fact]
    public void Map_ShowsStarsVoicesIdleAndOpensARoomASecondAfterItsPress()
    {
        // The total is 3 + 2 = 5, and the makeup room lights exactly three stars.
        Prefs("easy_mode", 0, "Star_MakeUp", 3, "Star_Hotel", 2);
        Do("scene Map");
        Assert.Equal("5", Text("Canvas/UI/Stars"));
        Assert.True(On("Canvas/UI/Makeup/Stars/star3/active") && !On("Canvas/UI/Makeup/Stars/star4/active"));
        Assert.True(Saw("sound: hp-83"));
        // Left idle for just over 30 s, the map plays its hp-47 voice.
        Do("wait 30.1");
        Assert.True(Saw("sound: hp-47"));
        // The room's scene loads about 1 s after the press: it is not open at 0.9 s but is open by
        // 1.1 s.
        Do("tap Canvas/UI/Hotel/Sprite", "wait 0.9");
        Assert.True(On("Canvas/UI/Hotel/Particle"));
        Assert.False(Saw("scene: MiniGameMapHotel"));
        Do("wait 0.2");
        Assert.True(Saw("scene: MiniGameMapHotel"));
        AssertNoErrors();
    }

    [Fact]
    public void Map_FlashesOnlyTheNewStarsOfTheLevelJustPlayed()
    {
        Prefs("easy_mode", 0, "Star_Hotel", 3);
        Do("wait 0.1");
        // These fields make the map act as if the hotel level was just played and earned 1 star.
        Player.instance.previousLevel = 1;
        Player.instance.numberStarsInLevel = 1;
        Do("scene Map");
        // The first star is lit at once, while the second is still off.
        Assert.True(On("Canvas/UI/Hotel/Stars/star1/active"));
        Assert.False(On("Canvas/UI/Hotel/Stars/star2/active"));
        Do("wait 0.55");
        // The second star flashes by 0.55 s; by 2.15 s the third is lit with its flash gone, and
        // the fourth never lights.
        Assert.True(On("Canvas/UI/Hotel/Stars/star2/Flesh"));
        Do("wait 1.6");
        Assert.True(On("Canvas/UI/Hotel/Stars/star3/active") && !On("Canvas/UI/Hotel/Stars/star3/Flesh"));
        Assert.False(On("Canvas/UI/Hotel/Stars/star4/active"));
    }

    [Fact]
    public void Map_RoomsUnlockByLevelsPassed()
    {
        // Three rooms with one star each are enough to open the wedding room, whose lock blinks
        // and whose flash is shown.
        Prefs("easy_mode", 0, "Star_MakeUp", 1, "Star_Hotel", 1, "Star_Wardrobe", 1);
        Do("scene Map");
        Assert.Equal("Blink", Anim("Canvas/UI/Wedding/Locked/zamok"));
        Assert.True(On("Canvas/UI/Wedding/flesh"));
        // The Tintamarresque lock is tapped too, but it stays locked and writes no Unlock key.
        Do("tap Canvas/UI/Tintamarresque/Locked", "tap Canvas/UI/Wedding/Locked", "wait 2");
        Assert.True(On("Canvas/UI/Wedding/Sprite") && !On("Canvas/UI/Wedding/Locked"));
        Assert.True(On("Canvas/UI/Tintamarresque/Locked"));
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock_Wedding"));
        Assert.False(PlayerPrefs.HasKey("Unlock_Tintamarresque"));
        // Reloading the map keeps the wedding room open because Unlock_Wedding is stored.
        Do("scene Map");
        Assert.True(On("Canvas/UI/Wedding/Sprite"));
    }

    [Fact]
    public void Map_EasyModeOpensTheNextLevelByItself()
    {
        // In easy mode only the EasyMode star keys count, so the total is 2.
        Prefs("easy_mode", 1, "currentLevelEasyMode", 3, "Star_MakeUpEasyMode", 2);
        Do("scene Map");
        Assert.Equal("2", Text("Canvas/UI/Stars"));
        Assert.True(Saw("sound: hp-88"));
        // Tapping a room in easy mode unlocks and opens the next level on its own, and stores the
        // unlock under the EasyMode key.
        Do("tap Canvas/UI/Makeup/Sprite", "wait 2");
        Assert.False(On("Canvas/UI/Particle"));
        Assert.True(On("Canvas/UI/Wedding/Sprite"));
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock_WeddingEasyMode"));
        // The wedding level loads 3.4 s after the tap, with no further press.
        Do("wait 1.4");
        Assert.True(Saw("scene: MiniGameMapWedding"));
    }

    [Fact]
    public void Map_ObjectNeedingItemsShowsItsPanelAndHandsTheIdsToTheShop()
    {
        // Owning Item_0 makes the studio show item 0 in white and item 1 tinted.
        Prefs("easy_mode", 0, "Item_0", 1);
        Do("scene Map", "tap Canvas/UI/Studio");
        Assert.True(Saw("sound: hp-46") && On("Canvas/UI/Studio/Panel"));
        Assert.Equal(Color.white, Find("Canvas/UI/Studio/Panel/Items/Item0").GetComponent<Image>().color);
        Assert.NotEqual(Color.white, Find("Canvas/UI/Studio/Panel/Items/Item1").GetComponent<Image>().color);
        Do("tap Canvas/UI/Studio/Panel/Shop", "wait 0.2");
        Assert.True(Saw("scene: Shop"));
        // The shop opened from the panel lists only the item named Flash, and the one owned item
        // sits under the requisites.
        Assert.Equal(new[] { "Flash" }, Find("Canvas/Items/Scroll/Content").GetComponentsInChildren<ShopItemObject>().Select(i => i.transform.Find("Name").GetComponent<Text>().text));
        Assert.Equal(1, Find("Canvas/Requisites/Content").transform.childCount);
        Prefs("Item_2", 1);
        // With Item_2 also owned, the studio opens within 1.2 s of the tap.
        Do("tap Canvas/Back", "wait 0.2", "tap Canvas/UI/Studio", "wait 1.2");
        Assert.True(Saw("sound: hp-44") && Saw("scene: Studio"));
    }

    [Fact]
    public void Ambience_TapsPlayOncePerCoolDown()
    {
        // A second tap at the same moment is ignored, so Tap is the animation still playing.
        Do("wait 1", "scene Map", "tap World/Tent", "tap World/Tent");
        Assert.Equal("Tap", Anim("World/Tent"));
        // A tap 1 s later is accepted and plays the other animation, Tap2.
        Do("wait 1", "tap World/Tent");
        Assert.Equal("Tap2", Anim("World/Tent"));
        Do("tap World/Observatory");
        Assert.Equal("Tap", Anim("World/Observatory/Teleskop"));
        Do("tap World/Roulette", "wait 1");
        Assert.True(On("World/Roulette/Sparks"));
        // This tap comes 4 s after the first one and shows no sparks.
        Do("wait 3", "tap World/Roulette", "wait 1");
        Assert.False(On("World/Roulette/Sparks"));
        // At 12 s after the first tap the roulette sparks again.
        Do("wait 7", "tap World/Roulette", "wait 1");
        Assert.True(On("World/Roulette/Sparks"));
        AssertNoErrors();
    }

    [Fact]
    public void Ambience_BridgeAndLightsCycleAndTheGlintPulses()
    {
        Do("scene Map");
        Transform glint = Find("World/Blick").transform;
        Do("wait 1.5");
        // By 1.5 s the glint has shrunk below scale 1 and faded below alpha 0.6.
        Assert.True(glint.localScale.x < 1f && glint.GetComponent<SpriteRenderer>().color.a < 0.6f);
        Assert.Equal("RedLight", Anim("World/TrafficLights2"));
        Do("wait 2");
        // At 3.5 s lights 1 and 3 are preparing to change; the bridge closes by 6.5 s and opens by
        // 10.5 s, when light 2 is red again.
        Assert.Equal("RedLightPrepare", Anim("World/TrafficLights1"));
        Assert.Equal("GreenLightPrepare", Anim("World/TrafficLights3"));
        Do("wait 3");
        Assert.Equal("ClosedBridge", Anim("World/Bridge"));
        Do("wait 4");
        Assert.Equal("OpenBridge", Anim("World/Bridge"));
        Assert.Equal("RedLight", Anim("World/TrafficLights2")); // round again
    }

    [Fact]
    public void Shop_TooDearItemWarnsAndBuyingMovesItToTheRequisites()
    {
        Player.instance.coins = 250;
        // Item #7 costs more than 250, so it plays hp-51 and opens no popup; the list holds eight
        // items.
        Do("scene Shop", "tap Canvas/Items/Scroll/Content/#7");
        Assert.Equal(8, Find("Canvas/Items/Scroll/Content").transform.childCount);
        Assert.True(Saw("sound: hp-51") && !On("Canvas/Popup"));
        Do("tap Canvas/Items/Scroll/Content/#0/Description", "tap Canvas/Items/Scroll/Content/#0");
        Assert.True(Saw("sound: hp-53") && Saw("sound: hp-52") && On("Canvas/Popup"));
        Assert.Equal("100", Text("Canvas/Popup/Info/Price"));
        Do("tap Canvas/Popup/Buy");
        // 250 − 100 = 150 is saved under Coins and shown in the HUD.
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("150", Text("Canvas/Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Item_0"));
        // The bought item leaves the list, so eight becomes seven, and it appears in the
        // requisites.
        Assert.Equal(7, Find("Canvas/Items/Scroll/Content").transform.childCount);
        Assert.True(On("Canvas/Requisites") && Find("Canvas/Requisites/Content").transform.childCount == 1);
        Do("tap Canvas/Back", "wait 0.2");
        Assert.True(Saw("scene: Map"));
    }

    [Fact]
    public void Shop_StagedItemStepsUntilFinished()
    {
        Player.instance.coins = 450;
        // Item #1 is bought in stages: each Buy raises Item_1 by one.
        Do("scene Shop", "tap Canvas/Items/Scroll/Content/#1", "tap Canvas/Popup/Buy");
        Assert.Equal(1, PlayerPrefs.GetInt("Item_1"));
        Assert.True(On("Canvas/Items/Scroll/Content/#1/States"));
        // After the first stage only State1 is white.
        Assert.Equal(Color.white, Find("Canvas/Items/Scroll/Content/#1/States/State1").GetComponent<Image>().color);
        Assert.NotEqual(Color.white, Find("Canvas/Items/Scroll/Content/#1/States/State2").GetComponent<Image>().color);
        Do("tap Canvas/Items/Scroll/Content/#1", "tap Canvas/Popup/Buy", "tap Canvas/Items/Scroll/Content/#1", "tap Canvas/Popup/Buy");
        // Three stages take Item_1 to 3 and spend all 450 coins.
        Assert.Equal(3, PlayerPrefs.GetInt("Item_1"));
        Assert.Equal(0, Player.instance.coins);
        Assert.Equal("Flash", Find("Canvas/Items/Scroll/Content/#1/Name").GetComponent<Text>().text);
        Assert.Equal(1, Find("Canvas/Requisites/Content").transform.childCount);
    }

    [Fact]
    public void Shop_ShowsNoMoreItemsWhenNoneIsLeft()
    {
        // Items 1 and 6 are stored at 3 and the others at 1, so seven are owned and only #0 is
        // left to buy.
        for (int i = 1; i < 8; i++) PlayerPrefs.SetInt("Item_" + i, i == 1 || i == 6 ? 3 : 1);
        Player.instance.coins = 100;
        Do("scene Shop");
        Assert.Equal(7, Find("Canvas/Requisites/Content").transform.childCount);
        Assert.False(On("Canvas/NoMoreItems"));
        // Buying the last item at 100 coins empties the list, shows NoMoreItems and brings the
        // requisites to eight.
        Do("tap Canvas/Items/Scroll/Content/#0", "tap Canvas/Popup/Buy");
        Assert.True(On("Canvas/NoMoreItems"));
        Assert.Equal(8, Find("Canvas/Requisites/Content").transform.childCount);
    }

    [Fact]
    public void Shop_IdleVoiceTellsWhetherTheListWasScrolled()
    {
        // After 15.1 s with the list never scrolled, only hp-50 has played.
        Do("scene Shop", "wait 15.1");
        Assert.True(Saw("sound: hp-50") && !Saw("sound: hp-49"));
        // A 400-pixel drag to the left scrolls the list, so the next idle voice is hp-49.
        Do("drag Canvas/Items/Scroll/Content/#0 900 500 500 500", "wait 15.1");
        Assert.True(Saw("sound: hp-49"));
    }

    [Fact]
    public void CoinShop_PacksGoThroughBillingAndTheTvPaysOut()
    {
        Do("scene CoinShop");
        // With the multiplier at 1, the three packs show 100, 200 and 600 and the TV shows 100.
        Assert.Equal(new[] { "100", "200", "600" }, new[] { "lite", "large", "extralarge" }.Select(p => Text("Canvas/" + p + "/Value")));
        Assert.Equal("100", Find("Canvas/TV/Reward").GetComponent<TextMesh>().text);
        Do("tap Canvas/lite");
        // The unpaid purchase adds no coins.
        Assert.True(Saw("billing: purchase coins_lite: not paid"));
        Assert.Equal(0, Player.instance.coins);
        Do("tap Canvas/TV");
        Assert.True(Saw("ad: rewarded video shown"));
        // RewardedAdsManager and Player (the ad allowance) each pay 100 for the video.
        Assert.Equal(200, Player.instance.coins);
        // One watched video leaves an allowance of 2.
        Assert.Equal(2, Player.GetAviableAdCount());
    }

    [Fact]
    public void CoinShop_PaidPackAddsItsCoinsTimesTheMultiplier()
    {
        // coin_multiplier is static and shared by all tests, so it is set back in finally even
        // when an assert fails.
        Player.coin_multiplier = 2;
        try
        {
            BillingManager.Instance.SetPaid(BillingManager.Products.SKU_COINS_LARGE);
            Do("scene CoinShop");
            // Doubled values: 600 becomes 1200, the TV's 100 becomes 200, and the large pack's 200
            // becomes 400.
            Assert.Equal("1200", Text("Canvas/extralarge/Value"));
            Assert.Equal("200", Find("Canvas/TV/Reward").GetComponent<TextMesh>().text);
            Do("tap Canvas/large");
            Assert.Equal(400, PlayerPrefs.GetInt("Coins"));
            Assert.Equal("400", Text("Canvas/Coins"));
        }
        finally { Player.coin_multiplier = 1; }
    }

    [Fact]
    public void Ads_DemoShowsMovesAndHidesAdsAndTheStatusFollows()
    {
        Do("wait 1", "scene AdsDemo");
        Toggle interstitial = Find("Canvas/AdStatus/Interstitial/#0").GetComponent<Toggle>();
        Assert.True(interstitial.isOn && Find("Canvas/AdStatus/Banner/#0").GetComponent<Toggle>().isOn);
        RectTransform panel = (RectTransform)Find("Canvas/BannerPanel").transform;
        // The move resizes and re-pivots only the panel; the banner's own log still reads
        // Bottom_Centered.
        Do("tap Canvas/AdsDemo/ShowBanner", "tap Canvas/AdsDemo/MoveAdsToTopRight");
        Assert.True(Saw("ad: small banner shown at Bottom_Centered"));
        Assert.Equal(new Vector2(1, 1), panel.pivot);
        Assert.Equal(new Vector2(960 + 30, 150 + 30), panel.sizeDelta);
        Do("tap Canvas/AdsDemo/Banner", "tap Canvas/AdsDemo/ShowBanner", "tap Canvas/AdsDemo/HideBanner");
        Assert.True(Saw("ad: native banner shown at Bottom_Centered") && Saw("ad: native banner hidden"));
        Do("tap Canvas/AdsDemo/ShowInterstitial", "tap Canvas/AdsDemo/ShowRewarded");
        Assert.True(Saw("ad: interstitial shown") && Saw("ad: rewarded video shown"));
        // The interstitial status goes off once shown, and it is on again 1.1 s later.
        Assert.False(interstitial.isOn);
        Do("wait 1.1");
        Assert.True(interstitial.isOn);
        AssertNoErrors();
    }

    [Fact]
    public void Push_NotificationsAreSetRepeatedAndCancelled_NewsWaitsForNews()
    {
        // Without a news post, the News button opens no Push scene.
        Do("tap Canvas/News", "wait 0.2");
        Assert.False(Saw("scene: Push"));
        ObtavelPushService.Instance.PSShowNotif(60, "Come back", "New photos");
        ObtavelPushService.Instance.PSNotifRepeating(60, 3600, "Daily", "Coins");
        // The one-off notice repeats at 0 ms, and the daily one at 3600 s × 1000 = 3600000 ms.
        Assert.Equal(new long[] { 0, 3600000 }, Push.PushService.Notifications.Select(n => n.RepeatMs));
        // Its delay of 60 s becomes 60000 ms.
        Assert.Equal(60000, Push.PushService.Notifications[0].DelayMs);
        ObtavelPushService.Instance.PSCancelNotif();
        // One cancel call removes both the one-off and the repeating notice.
        Assert.Empty(Push.PushService.Notifications);
    }

    public class News : GameTest
    {
        /// <summary>
        /// The lambda is written in the constructor initializer, where this is not available, so it
        /// stores its result in a static field.
        /// </summary>
        static string s_Got;

        /// <summary>
        /// The setup runs through Host.Start, so the post and the listener are set before this
        /// test's commands run.
        /// </summary>
        public News() : base(1, () =>
        {
            Push.PushService.Post("Sale", "https://pig.example/news.png", "Coins for all", true, "com.pig.more");
            ObtavelPushService.OnDataUpdated += (icon, title, text) => s_Got = (icon != null) + " " + title + "|" + text;
        }) { }

        [Fact]
        public void Push_NewsIsReadAtStartAndItsViewOpensActsAndGoesBack()
        {
            Do("wait 0.1");
            Assert.True(Saw("push: news marked read") && Saw("www: https://pig.example/news.png"));
            // The icon arrived non-null, so the string opens with True, then the title and text
            // split by |.
            Assert.Equal("True Sale|Coins for all", s_Got);
            Do("tap Canvas/News", "wait 0.2");
            Assert.True(Saw("scene: Push"));
            Vector3 corner = Find("Corner").transform.position;
            // The corner lies 0.5 in from the top-right: x = 16/9 × 5 − 0.5 ≈ 8.389, where 16/9 is
            // the 1920×1080 aspect, and y = 4.5.
            Assert.Equal(16f / 9f * 5f - 0.5f, corner.x, 3);
            Assert.Equal(4.5f, corner.y, 3);
            Do("tap Canvas/Action");
            // The action opens the store page for the package id given in the post.
            Assert.True(Saw("url: market://details?id=com.pig.more"));
            Do("tap Canvas/Menu", "wait 0.2");
            // The last scene logged decides where Menu went, even though earlier scenes were
            // logged before it.
            Assert.Equal("scene: MainMenu", Engine.Logged.Last(l => l.StartsWith("scene:")));
            AssertNoErrors();
        }
    }
}
