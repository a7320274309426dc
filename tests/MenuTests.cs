// Player progress, main menu, cabinet and studio room pickers, sound settings, language, quit menu, scene loading.
using System.Collections.Generic;
using FenveFen;
using GoogleMobileAds.Api;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Path prefixes that are joined with child names; Langs points at the language list inside the
    /// settings panel.
    /// </summary>
    const string Pannel = "Canvas/Settings/Pannel/", Langs = Pannel + "LangSlider/Scroll/Content/";

    static string TextOf(string path) { return Find(path).GetComponent<Text>().text; }
    static bool Active(string path) { return Find(path).activeSelf; }
    /// <summary>
    /// IndexOf finds the first entry, so this checks that the first logged first appears before the
    /// first logged then, and that both appear.
    /// </summary>
    static bool Before(string first, string then) { return Saw(first) && Saw(then) && IndexOf(first) < IndexOf(then); }
    /// <summary>The game started again on the progress saved so far.</summary>
    static void Restart() { Host.Start(1, PlayerPrefs.path, 1920, 1080); }

    // Player progress
    [Fact]
    public void ProgressIsSavedAndLoadedAgainAndTheAdRewardPaysTimesTheMultiplier()
    {
        // The static multiplier is set back in finally so that later tests pay at 1.
        Player.coin_multiplier = 2;
        try
        {
            Player.instance.AddCoins(50);
            RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), "reward");
            RewardBasedVideoAd.Instance.Show();
        }
        finally { Player.coin_multiplier = 1; }
        Assert.True(Saw("sound: Coin"));
        // One shown rewarded ad leaves an allowance of 2.
        Assert.Equal(2, Player.GetAviableAdCount());
        PlayerPrefs.SetInt("Star_MakeUp", 4);
        PlayerPrefs.Save();
        // After the restart the studio reads 300 coins, the 4 stars and the starting single pill
        // from the saved prefs, and it stores the star total under Stars.
        Restart();
        Do("scene Studio");
        Assert.Equal(new[] { "300", "4", "1" }, new[] { TextOf("Canvas/Coins"), TextOf("Canvas/Stars"), TextOf("Canvas/Pills") });
        Assert.Equal(4, PlayerPrefs.GetInt("Stars"));
    }

    [Fact]
    public void LevelStarRecordOnlyRises()
    {
        // chekStars keeps the higher value: 3 then 2 leaves 3, and 5 raises it to 5.
        Player.instance.chekStars(3, "Star_Hotel");
        Player.instance.chekStars(2, "Star_Hotel");
        Assert.Equal(3, PlayerPrefs.GetInt("Star_Hotel"));
        Player.instance.chekStars(5, "Star_Hotel");
        Assert.Equal(5, PlayerPrefs.GetInt("Star_Hotel"));
    }

    [Fact]
    public void MiniGameTimerWarnsAtFiveSecondsAndItsEndSavesTheEasyModeStarsAndUnlock()
    {
        // Easy mode is set before the ghetto level; one rapper is caught and 56 s pass, so the
        // timer is near its end.
        Do("tap Canvas/PlayEasy", "wait 3", "scene MiniGameMapGhetto", "wait 6", "tap World/RapperSpawner/Rapper", "wait 56");
        Assert.True(Saw("text: Canvas/Hud/TimerPanel/Timer = 01:00") && Saw("text: Canvas/Hud/TimerPanel/Timer = 00:59"));
        // In its last seconds the timer text turns red.
        Assert.Equal(Color.red, Find("Canvas/Hud/TimerPanel/Timer").GetComponent<Text>().color);
        Do("wait 8");
        Assert.True(Before("sound: hp-81", "scene: Map"));
        // The end saves 1 easy-mode star, unlocks the next easy room, sets the easy level to 6 and
        // leaves the normal ghetto record at 0.
        Assert.Equal(new[] { 1, 1, 6, 0 }, new[] { PlayerPrefs.GetInt("Star_GhettoEasyMode"), PlayerPrefs.GetInt("Unlock_CabinetWardrobEasyMode"),
            PlayerPrefs.GetInt("currentLevelEasyMode"), PlayerPrefs.GetInt("Star_Ghetto") });
    }

    [Fact]
    public void PillsStartAtOneAndBuyTwentySecondsWhileAnyAreLeft()
    {
        Do("scene MiniGameMapGhetto", "wait 6");
        MiniGame game = Object.FindObjectOfType<MiniGame>();
        // The time-out panel is raised directly rather than by waiting out the minute.
        game.timerOutActivate();
        Do("tap Canvas/Hud/TimeOut/UsePills");
        // One pill adds twenty seconds, shown as 00:19, and the count drops from 1 to 0.
        Assert.True(Saw("text: Canvas/Hud/TimerPanel/Timer = 00:19") && TextOf("Canvas/Hud/Pills") == "0");
        Assert.False(Active("Canvas/Hud/TimeOut"));
        // With no pills left, UsePills leaves the panel open.
        game.timerOutActivate();
        Do("tap Canvas/Hud/TimeOut/UsePills");
        Assert.True(Active("Canvas/Hud/TimeOut"));
        Restart();
        // The spent pill stays spent after the restart.
        Assert.Equal(0, Player.instance.pills);
    }

    // Main menu
    [Fact]
    public void MenuGreetsAndPlayEasyTakesThePhotoThenOpensTheCabinet()
    {
        // The menu greets first, then PlayEasy stores easy_mode 1 and starts the photo.
        Do("wait 1.1", "tap Canvas/PlayEasy");
        Assert.True(Saw("music: GameBackground") && Before("sound: hp-1", "sound: hp-2"));
        Assert.Equal(1, PlayerPrefs.GetInt("easy_mode"));
        Assert.Equal("TakeFoto", Find("Character").GetComponent<SkeletonAnimation>().state.GetCurrent(0).animation.name);
        Do("wait 1.1");
        Assert.True(Saw("sound: CameraShutter"));
        // The flash is caught mid-fade, with alpha strictly between 0 and 1.
        Assert.InRange(Find("Canvas/Flashlight").GetComponent<Image>().color.a, 0.01f, 0.99f);
        Do("wait 1");
        // The cabinet loads between 2.1 and 2.4 s after the tap, and its hp-42 voice follows the
        // load.
        Assert.False(Saw("scene: Cabinet"));
        Do("wait 0.3");
        Assert.True(Before("scene: Cabinet", "sound: hp-42"));
        AssertNoErrors();
    }

    [Fact]
    public void PlayWritesNormalModeAndCoinShopOpensTheCoinShop()
    {
        // Play overwrites a stored easy mode with 0.
        PlayerPrefs.SetInt("easy_mode", 1);
        Do("tap Canvas/Play", "tap Canvas/CoinShop", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("easy_mode"));
        Assert.True(Saw("scene: CoinShop"));
    }

    // Cabinet room picker
    [Fact]
    public void CabinetFromMenuGreetsAndATapSelectsPlaysTheVoiceAndLoadsWhenItEnds()
    {
        // Coming from the menu makes the cabinet greet with hp-42 and clear the flag.
        BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu, true);
        Do("scene Cabinet", "tap Canvas/Album", "tap Canvas/Studio");
        Assert.True(Saw("sound: hp-42") && Saw("sound: hp-45") && Saw("sound: hp-44"));
        Assert.False((bool)BufferManager.GetVar(BufferManager.Vars.CabinetFromMenu));
        // Tapping Studio after Album moves the selection, so only Studio loads, between 0.8 and
        // 1.1 s later.
        Assert.True(Active("Canvas/Studio/Highlight") && !Active("Canvas/Album/Highlight"));
        Do("wait 0.8");
        Assert.False(Saw("scene: Studio"));
        Do("wait 0.3");
        Assert.True(Saw("scene: Studio") && !Saw("scene: MiniGameCabinetAlbum"));
    }

    [Fact]
    public void CabinetSecondTapLoadsAtOnce()
    {
        // Tapping the already selected room loads it at once.
        Do("scene Cabinet", "tap Canvas/Studio", "tap Canvas/Studio", "wait 0.1");
        Assert.True(Saw("scene: Studio"));
    }

    [Fact]
    public void CabinetIdleHighlightsAllAndMapSpeaksThenOpensTheMap()
    {
        // After 15.1 s idle every room is highlighted.
        Do("scene Cabinet", "wait 15.1");
        Assert.True(Active("Canvas/Studio/Highlight") && Active("Canvas/Album/Highlight") && Active("Canvas/Wardrobe/Highlight"));
        Do("tap Canvas/Map", "wait 0.9");
        // The map's voice plays and the scene opens between 0.9 and 1.1 s after the tap.
        Assert.True(Saw("sound: hp-43") && !Saw("scene: Map"));
        Do("wait 0.2");
        Assert.True(Saw("scene: Map"));
    }

    // Studio room picker
    [Fact]
    public void StudioShowsStarsAndTotalsAndARoomPlaysItsVoiceThenLoads()
    {
        // The star total is 5 + 3 + 4 = 12, with 0 coins and 1 pill at start.
        foreach (var (key, n) in new[] { ("Star_MakeUp", 5), ("Star_Hotel", 3), ("Star_Wardrobe", 4) }) PlayerPrefs.SetInt(key, n);
        Do("scene Studio");
        Assert.Equal(new[] { "12", "0", "1" }, new[] { TextOf("Canvas/Stars"), TextOf("Canvas/Coins"), TextOf("Canvas/Pills") });
        // The hotel's 3 stars light star3 and hide its background, while star4 stays off.
        Assert.True(Active("Canvas/Stars_Hotel/star3/active") && !Active("Canvas/Stars_Hotel/star4/active") && !Active("Canvas/Stars_Hotel/star3/background"));
        Do("tap Canvas/Rooms/Hotel/Button");
        Assert.True(Active("Canvas/Rooms/Hotel/Highlight") && Before("sound: roomClick", "sound: hp-42"));
        Do("wait 1.9");
        // The room's voice hp-5 plays by 1.9 s and the scene loads by 2.1 s.
        Assert.True(Saw("sound: hp-5") && !Saw("scene: MiniGameMapHotel"));
        Do("wait 0.2");
        Assert.True(Saw("scene: MiniGameMapHotel"));
    }

    [Fact]
    public void StudioDoorOpensItsSceneAndASecondPressLoadsAtOnce()
    {
        Do("scene Studio", "tap DoorCabinet", "wait 0.1");
        Assert.True(Saw("scene: Cabinet"));
        Do("scene Studio", "tap Canvas/Rooms/Hotel/Button", "tap Canvas/Rooms/Hotel/Button", "wait 0.1");
        Assert.True(Saw("scene: MiniGameMapHotel"));
        // The earlier Cabinet entry is cleared so the next check sees only this load.
        Engine.Logged.Clear();
        Do("scene Studio", "tap Canvas/Rooms/Cabinet/Button", "wait 2.1");
        Assert.True(Saw("scene: Cabinet"));
    }

    [Fact]
    public void StudioRoomsUnlockOnlyWithEnoughStars()
    {
        // Ten stars open the wedding but not the ghetto, and the stored Tintamarresque unlock
        // still shows its lock.
        PlayerPrefs.SetInt("Star_MakeUp", 5);
        PlayerPrefs.SetInt("Star_Hotel", 5);
        PlayerPrefs.SetInt("Unlock_Tintamarresque", 1);
        Do("scene Studio", "tap Canvas/Rooms/Wedding/Button", "tap Canvas/Rooms/Ghetto/Button", "wait 3");
        // The ghetto tap lands on its Locked overlay, and nothing loads.
        Assert.True(Saw("input: tap on Canvas/Rooms/Ghetto/Button goes to Canvas/Rooms/Ghetto/Locked") && !Saw("scene: MiniGameMapGhetto"));
        Assert.True(Active("Canvas/Rooms/Wedding/Sprite") && !Active("Canvas/Rooms/Wedding/Locked") && PlayerPrefs.GetInt("Unlock_Wedding") == 1);
        Assert.True(Active("Canvas/Rooms/Ghetto/Locked") && Active("Canvas/Rooms/Tintamarresque/Locked") && !PlayerPrefs.HasKey("Unlock_Ghetto"));
        foreach (string key in new[] { "Star_Wardrobe", "Star_Wedding", "Star_Tintamarresque", "Star_Ghetto", "Star_Castle" }) PlayerPrefs.SetInt(key, 5);
        // At 35 stars, tapping each lock unlocks the room without loading it.
        Do("scene Studio", "tap Canvas/Rooms/Randomize/Locked", "tap Canvas/Rooms/CabinetWardrob/Locked", "wait 0.1"); // 35 stars: both unlock
        Assert.True(Active("Canvas/Rooms/Randomize/Sprite") && PlayerPrefs.GetInt("Unlock_Randomize") == 1 && !Saw("scene: MiniGameCabinetAlbum"));
        Do("tap Canvas/Rooms/CabinetWardrob/Button", "tap Canvas/Rooms/CabinetWardrob/Button", "wait 0.1");
        Assert.True(Saw("scene: MiniGameLombard")); // the lombard sets the clearing's time, then opens it
        Do("scene Studio", "tap Canvas/Rooms/Randomize/Button", "tap Canvas/Rooms/Randomize/Button", "wait 0.1");
        Assert.True(Saw("scene: MiniGameRoulette"));
    }

    // Sound settings
    [Fact]
    public void SettingsScaleInTogglesPersistAndSilenceAndTheBlockerCloses()
    {
        Do("tap Canvas/Settings/SettingsButton", "wait 0.3");
        Assert.Equal(Vector3.one, Find("Canvas/Settings/Pannel").transform.localScale);
        // Opening settings scales the panel to 1 within 0.3 s, shows the blocker, clicks and
        // vibrates.
        Assert.True(Active("Canvas/Settings/Blocker") && Saw("sound: Button - Click") && Saw("vibrate: the device vibrates"));
        // Both toggles are switched, then a tap at (100, 100) on the blocker closes panel and
        // blocker.
        Do("tap " + Pannel + "Vibro", "tap " + Pannel + "Sounds", "tap Canvas/Settings/Blocker 100 100", "wait 0.3");
        Assert.False(Active("Canvas/Settings/Pannel") || Active("Canvas/Settings/Blocker"));
        Engine.Logged.Clear();
        Do("tap Canvas/Settings/SettingsButton");
        // With sounds and vibration off, opening settings logs nothing at all.
        Assert.Empty(Engine.Logged);
        Restart();
        Do("tap Canvas/Settings/SettingsButton");
        // After the restart both toggles read on while the stored flags are 0.
        Assert.True(Find(Pannel + "Sounds").GetComponent<Toggle>().isOn && Find(Pannel + "Vibro").GetComponent<Toggle>().isOn);
        Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("sounds_enabled"), PlayerPrefs.GetInt("vibro_enabled") });
    }

    // Language
    [Fact]
    public void ChoosingALanguageSavesItSwapsTheFlagAndRenamesItemsAndVoices()
    {
        // The voice clip is kept so the switch can be seen as a different clip.
        AudioClip voice = LanguageAudio.GetSoundByName("hp-1");
        Do("tap Canvas/Settings/SettingsButton", "tap " + Pannel + "LangButton", "wait 0.6");
        ScrollRect scroll = Find(Pannel + "LangSlider/Scroll").GetComponent<ScrollRect>();
        // After 0.6 s the slider sits at y −300 with the list at its top, and German is not
        // offered.
        Assert.Equal(-300f, Find(Pannel + "LangSlider").transform.localPosition.y, 1);
        Assert.Equal(1f, scroll.verticalNormalizedPosition);
        Assert.False(Active(Langs + "German"));
        Do("tap " + Langs + "Russian");
        Assert.Equal("Russian", PlayerPrefs.GetString("language"));
        Assert.Equal("Russian", Find(Pannel + "LangButton").GetComponent<Image>().sprite.name);
        Assert.Equal("Штатив", Player.instance.itemsDB[0].name);
        // Russian is saved, the flag sprite changes, item 0 gets its Russian name and the voice
        // clip is replaced.
        Assert.NotSame(voice, LanguageAudio.GetSoundByName("hp-1"));
        Do("tap " + Pannel + "LangButton", "tap " + Pannel + "LangButton");
        // Closing and reopening the slider leaves the list at its bottom.
        Assert.Equal(0f, scroll.verticalNormalizedPosition);
        Do("scene MainMenu", "tap Canvas/Settings/SettingsButton", "tap " + Pannel + "LangButton", "wait 0.6");
        Assert.Equal(240f, Find(Langs + "Russian").transform.position.y, 1);
        // The 100-pixel drag moves the list off Russian, so the English tap reaches no Russian
        // entry.
        Do("drag " + Pannel + "LangSlider/Scroll 960 240 960 140", "tap " + Langs + "English");
        Assert.Equal("English", PlayerPrefs.GetString("language"));
        Assert.Equal("Tripod", Player.instance.itemsDB[0].name);
        Assert.DoesNotContain(Engine.Logged, l => l.Contains("goes to") && l.Contains("Russian"));
    }

    // Quit menu
    [Fact]
    public void EscapeSlidesTheQuitPanelInCancelSlidesItOutOkQuits()
    {
        Do("tap QuitCanvas/QuitPanel/OK");
        // Before the panel opens, the OK tap reaches nothing and the game does not quit.
        Assert.True(Saw("input: tap on QuitCanvas/QuitPanel/OK: nothing takes it") && !Saw("quit: application quits"));
        Do("key Escape", "wait 0.3");
        // Escape slides the panel to y 0, shows the backdrop at alpha 0.8 and turns the raycaster
        // on.
        Assert.True(Active("QuitCanvas/Back") && Find("QuitCanvas").GetComponent<GraphicRaycaster>().enabled);
        Assert.Equal(0.8f, Find("QuitCanvas/Back").GetComponent<Image>().color.a, 3);
        Assert.Equal(0f, Find("QuitCanvas/QuitPanel").transform.localPosition.y, 1);
        Do("tap QuitCanvas/QuitPanel/Cancel", "wait 0.3");
        Assert.False(Active("QuitCanvas/Back"));
        // Cancel slides the panel back out to y 1000 and hides the backdrop.
        Assert.Equal(1000f, Find("QuitCanvas/QuitPanel").transform.localPosition.y, 1);
        Do("key Escape", "wait 0.3", "tap QuitCanvas/QuitPanel/OK");
        Assert.True(Saw("quit: application quits"));
    }

    // Scene loading
    [Fact]
    public void ASceneButtonPlaysItsSoundThenTheLoadShowsItsProgress()
    {
        // Both are found before Studio loads and read after it, so they must outlive scene
        // changes.
        Image indicator = Find("SceneLoader/LoadingCanvas/LoadingIndicator").GetComponent<Image>();
        GameObject spinner = Find("SceneLoader/LoadingCanvas/FadeContent/Spinner");
        Do("scene Studio");
        var seen = new List<string>(); // the loading view each frame: hidden, or its fill and whether the spinner shows
        System.Action watch = () =>
        {
            // Fill is rounded to whole percent, so 0.9 becomes 90%.
            string now = !indicator.gameObject.activeInHierarchy ? "hidden" : (spinner.activeInHierarchy ? "spinner " : "") + Mathf.RoundToInt(indicator.fillAmount * 100) + "%";
            // Only changes are added, so the list holds each distinct state once per run of
            // frames.
            if (seen.Count == 0 || seen[seen.Count - 1] != now) seen.Add(now);
        };
        Engine.OnTick += watch;
        // Clearing the log lets Before see only this run's click and load.
        Engine.Logged.Clear();
        Do("tap Canvas/Home", "wait 1.2", "tap Canvas/CoinShop", "wait 0.5");
        // Unhooking stops later ticks from adding to seen.
        Engine.OnTick -= watch;
        Assert.True(Before("sound: Button - Click", "scene: MainMenu"));
        Assert.True(Saw("scene: CoinShop"));
        // Each of the two loads goes hidden, 0%, spinner at 90%, then hidden again.
        Assert.Equal(new[] { "hidden", "0%", "spinner 90%", "hidden", "0%", "spinner 90%", "hidden" }, seen);
    }
}
