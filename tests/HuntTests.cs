// The roulette and the photo hunts.
using FenveFen;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HuntTests : GameTest
{
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a key that was never written, so a level that saved no
    /// stars and one that saved zero read the same here.
    /// </summary>
    static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    static bool On(string path) { return Find(path).activeSelf; }
    /// <summary>
    /// Counts every shutter sound logged since the game started, so each accepted photograph adds
    /// exactly one, while ignored taps add none.
    /// </summary>
    static int Shots() { return Engine.Logged.FindAll(l => l == "sound: CameraShutter").Count; }
    static float Fill(string path) { return Find(path).GetComponent<Image>().fillAmount; }

    [Fact]
    public void Roulette_SpinsUpSlowsAfterTheSecondTapAndOpensItsSectorAsARandomLevel()
    {
        // The second tap falls 1 s after the first, and the wheel has then spun for 2.1 s in all.
        Do("scene MiniGameRoulette", "tap Button", "wait 1", "tap Button", "wait 1.1");
        Assert.True(MiniGameRoulette.instance.highSpeed > 60 && !MiniGameRoulette.instance.isSecondTap); // a tap before 2 s is ignored
        // This third tap comes after the 2 s mark and so counts as the second tap; 4 s later
        // nothing has loaded yet, while by 8.2 s the castle level is open.
        Do("tap Button", "wait 4");
        Assert.False(Saw("scene: MiniGameMapCastle"));
        Do("wait 4.2");
        Assert.True(Saw("scene: MiniGameMapCastle") && Player.instance.isRandomLevel);
        // The intro takes about 6 s before targets can be tapped; the 25 s wait lets the level run
        // out and return to the map.
        Do("wait 6", "tap World/KnightSpawner/Knight", "wait 25");
        Assert.True(Saw("scene: Map"));
        Assert.Equal(1, Pref("Star_Randomize")); // one of three caught
        // The random run writes its stars under Star_Randomize and leaves the castle's own record
        // unwritten.
        Assert.False(PlayerPrefs.HasKey("Star_Castle"));
        Do("scene MiniGameRoulette");
        // Setting the wheel's angle and calling LoadLevel directly skips the spin, so the chosen
        // sector alone decides the scene.
        Find("Wheel").transform.rotation = Quaternion.Euler(0, 0, 120); // LoadLevel's wedding sector
        MiniGameRoulette.instance.LoadLevel();
        Do("wait 0.1");
        Assert.True(Saw("scene: MiniGameMapWedding"));
        AssertNoErrors();
    }

    [Fact]
    public void Hunt_SpawnsInViewAndPhotographsEveryTargetForFiveStarsThenMap()
    {
        Do("scene MiniGameMapHotel", "wait 6");
        // After the 6 s intro the guest is active while the maid has not come in yet.
        Assert.True(On("World/GuestSpawner/Guest") && !On("World/MaidSpawner/Maid"));
        // Taps are 3 s apart, which is longer than the tap cooldown, so all three are
        // photographed.
        Do("tap World/GuestSpawner/Guest", "wait 3", "tap World/PorterSpawner/Porter", "wait 3", "tap World/MaidSpawner/Maid", "wait 6");
        Assert.Equal(3, Shots());
        // Three full-reward shots at 20 coins each give 60.
        Assert.Equal(60, Player.instance.coins);
        Assert.Equal(5, Pref("Star_Hotel"));
        Assert.True(Saw("sound: hp-81") && Saw("scene: Map"));
        AssertNoErrors();
    }

    [Fact]
    public void Hunt_TapsWaitOutTheCooldownAndTheScreenEdgePaysHalf()
    {
        // The porter tap comes 1.8 s after the guest's and falls inside the cooldown, so only one
        // shutter and 20 coins are counted.
        Do("scene MiniGameMapHotel", "wait 6", "tap World/GuestSpawner/Guest", "wait 1.8", "tap World/PorterSpawner/Porter", "wait 1.5");
        Assert.Equal(1, Shots());
        Assert.Equal(20, Player.instance.coins);
        Do("tap World/MaidSpawner/Maid", "wait 2"); // just come in over the right border strip
        // The maid pays 10, half of the full 20, because she is photographed at the screen edge.
        Assert.Equal(30, Player.instance.coins);
    }

    [Fact]
    public void Castle_RunsNoTimerAndEndsAtItsSecondTurn()
    {
        Do("scene MiniGameMapCastle", "wait 6", "tap World/KnightSpawner/Knight", "wait 3", "tap World/FishSpawner/Fish", "wait 11");
        // Eleven seconds after the last tap the route is still heading forward and the end sound
        // has not played.
        Assert.True(MiniGameMap.instance.m_Direction > 0 && !Saw("sound: hp-101"));
        Do("wait 10");
        Assert.True(Saw("sound: hp-101") && Saw("scene: Map"));
        Assert.False(Saw("text: Canvas/Hud/TimerPanel/Timer = 00:59"));
        Assert.Equal(3, Pref("Star_Castle")); // two of three caught
    }

    [Fact]
    public void Battery_LastsAMinuteAndTwoWithTheSpareBattery()
    {
        // After 30 s the HUD has shown a full minute, and the battery's fill has fallen to between
        // half and 0.6.
        Do("scene MiniGameMapGhetto", "wait 30");
        Assert.True(Saw("text: Canvas/Hud/TimerPanel/Timer = 01:00") && !On("Canvas/Battery2"));
        Assert.InRange(Fill("Canvas/Battery"), 0.5f, 0.6f);
        // In all, 68 s is past the minute, so the level ends with no catch and saves 0 stars.
        Do("wait 38");
        Assert.True(Saw("sound: hp-81") && Saw("scene: Map"));
        Assert.Equal(0, Pref("Star_Ghetto"));
        // Owning item 5 adds the spare battery: the timer starts at two minutes and Battery2 is
        // shown.
        PlayerPrefs.SetInt("Item_5", 1);
        Do("scene MiniGameMapGhetto", "wait 70");
        Assert.True(Saw("text: Canvas/Hud/TimerPanel/Timer = 02:00") && On("Canvas/Battery2"));
        Assert.True(Fill("Canvas/Battery2/Battery") < 0.02f && Fill("Canvas/Battery") < 1f);
    }

    [Fact]
    public void Wedding_WaitsBehindTheNoAdsPurchase()
    {
        Do("scene MiniGameMapWedding", "wait 6", "tap BuyCanvas/BuyLevel/Action");
        // With the purchase unpaid, the game canvas stays hidden and the timer never starts.
        Assert.True(Saw("billing: purchase no_ads: not paid") && !On("Canvas"));
        Assert.False(Saw("text: Canvas/Hud/TimerPanel/Timer = 00:59"));
        Do("tap BuyCanvas/BuyLevel/Exit", "wait 0.1");
        // Leaving the purchase panel stores 2 under BuyWedding and goes back to the map.
        Assert.Equal(2, Pref("BuyWedding"));
        Assert.True(Saw("scene: Map"));
        Do("scene MiniGameMapWedding");
        BillingManager.Instance.SetPaid("no_ads");
        // The inner World.Set result is passed to the outer call, so both reward fields are set to
        // 10 on the same couple link.
        World.Set(World.Set(Find("World/CoupleSpawner/Couple").GetComponent<MapPhotoTargetLink>(), "m_FullReward", 10), "m_HalfReward", 10); // the pair's own reward
        Do("wait 6", "tap World/CoupleSpawner/Couple", "wait 2");
        Assert.True(On("Canvas") && !On("BuyCanvas/BuyLevel"));
        // The couple's 50 coins are 20 for each of two photographs plus the pair's own 10.
        Assert.Equal(50, Player.instance.coins); // the couple: two photographs and the pair's reward
        Do("wait 2", "tap World/CoupleSpawner/Couple", "wait 2");
        Assert.Equal(50, Player.instance.coins); // caught already: pays nothing more
    }
}
