/*
 * Tests drive the make-up, wardrobe and tintamarresque mini-games through scripted commands, then
 * check the logged sounds and scenes and the saved PlayerPrefs values. The helpers read each
 * target from the live scene: the active swipe zone, the strip pieces that match a hint's costume,
 * and a picture that fits or misses the current stand. This lets the tests follow whatever the
 * game picked. Heard looks only at log entries after a mark that the caller takes, so each step
 * checks only its own sounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Make-up, wardrobe, tintamarresque.</summary>
public class StudioGamesTests : GameTest
{
    /// <summary>
    /// Lines before index `from` are skipped, and a sound counts only when a line equals "sound: "
    /// plus one of the given names exactly.
    /// </summary>
    static bool Heard(int from, params string[] sounds) { return Engine.Logged.Skip(from).Any(l => sounds.Any(s => l == "sound: " + s)); }

    // MakeUp: the selected swipe zone is the part to match; a swipe up steps it on, the happy voices tell a match.
    static string Zone() { return Find("Canvas/Mirror/SwipeZones").transform.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf)?.name; }
    /// <summary>
    /// Swipes until no zone is active. The loop is capped at 40 swipes, so a game that never clears
    /// its zones ends the loop instead of hanging the test.
    /// </summary>
    static void MatchParts()
    {
        for (int n = 0; n < 40 && Zone() != null; n++)
        {
            // The mark is taken before the drag, so Heard sees only this swipe's sounds and the
            // 2.1 s wait comes only after a match.
            int from = Engine.Logged.Count;
            // Each swipe starts at y 860 and moves 100 px to y 960, which is the upward swipe that
            // steps the zone on.
            Do($"drag Canvas/Mirror/SwipeZones/{Zone()} 770 860 770 960");
            if (Heard(from, "hp-34", "hp-35", "hp-36")) Do("wait 2.1");
        }
    }

    [Fact]
    public void MakeUp_FivePhotosPayAStarEachAndSaveStarMakeUp()
    {
        Do("scene MiniGameMakeUp", "wait 5");
        for (int photo = 0; photo < 5; photo++)
        {
            MatchParts();
            Do("tap Canvas/PhotoPanel/Photo", "wait 8");
        }
        // The "sound: hp-3" prefix also matches hp-3 and hp-30 to hp-39. Zip pairs each voice with
        // the one right after it, so only a happy voice directly followed by hp-33 fails the
        // check.
        var voices = Engine.Logged.Where(l => l.StartsWith("sound: hp-3")).ToList(); // a sad line no longer follows the happy one
        Assert.DoesNotContain(voices.Zip(voices.Skip(1)), v => v.First is "sound: hp-34" or "sound: hp-35" or "sound: hp-36" && v.Second == "sound: hp-33");
        // 125 coins is five photos at 25 each. The same rate gives 75 for three wardrobe photos
        // and 25 for the single tintamarresque photo.
        Assert.Equal(125, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(5, PlayerPrefs.GetInt("Star_MakeUp"));
        Assert.True(Saw("scene: Map"));
        AssertNoErrors();
    }

    [Fact]
    public void MakeUp_EasyFindMatchesThePartsTheGoldFramePays50AndTheTimerEndsTheGame()
    {
        PlayerPrefs.SetInt("easy_mode", 1);
        // With Item_7 set, the one photo below is expected to pay 50 instead of 25.
        PlayerPrefs.SetInt("Item_7", 1);
        Do("scene MiniGameMakeUp", "wait 5");
        // Up to three Find taps, 10 s apart. The loop stops early once no swipe zone is left
        // active.
        for (int n = 0; n < 3 && Zone() != null; n++) Do("tap Canvas/Find", "wait 10");
        Do("tap Canvas/PhotoPanel/Photo", "wait 4");
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Do("wait 80");
        Assert.False(Saw("scene: Map"));
        Do("wait 30"); // two or three parts to find: the finds take 20 or 30 s of the timer
        // The bounds require hp-26 to be logged (index at least 0) and not later than the Map
        // scene entry.
        Assert.InRange(IndexOf("sound: hp-26"), 0, IndexOf("scene: Map"));
        Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Star_MakeUpEasyMode"), PlayerPrefs.GetInt("currentLevelEasyMode") });
        AssertNoErrors();
    }

    // Wardrobe: the hint's look is its character's costume; a piece goes on when dragged up from the strip onto the character.
    static WardrobeItem[] Look(int hint) { return Find($"Hints/Hint{hint + 1}/Character").GetComponent<CharacterWardrobe>().costume.items; }
    static WardrobeObject Strip(int i) { return Find("Canvas/Wardrobe/Strip/Content").transform.GetChild(i).GetComponent<WardrobeObject>(); }
    /// <summary>
    /// Picks the first active slot among the 12 whose item passes `fits`. First throws if no active
    /// slot fits.
    /// </summary>
    static int Piece(System.Func<WardrobeItem, bool> fits) { return Enumerable.Range(0, 12).First(i => Strip(i).gameObject.activeSelf && fits(Strip(i).item)); }
    /// <summary>
    /// "#piece" addresses the strip child by index. The drag rises from y 100 to y 400, off the
    /// strip and onto the character.
    /// </summary>
    static void Wear(int piece) { Do($"drag Canvas/Wardrobe/Strip/Content/#{piece} 640 100 640 400", "wait 0.3"); }

    [Fact]
    public void Wardrobe_ThreeDressedCharactersPayAStarEachAndSaveStarWardrobe()
    {
        Do("scene MiniGameWardrobe", "wait 7");
        for (int hint = 0; hint < 3; hint++)
        {
            WardrobeItem[] look = Look(hint);
            // On the first hint only, a piece outside the look is worn before the right ones.
            // Three stars and 75 coins are still expected.
            if (hint == 0) Wear(Piece(x => !look.Contains(x)));
            foreach (WardrobeItem item in look) Wear(Piece(x => x == item));
            Do("wait 2", "tap Canvas/PhotoPanel/Photo", "wait 10");
        }
        Do("wait 3");
        Assert.Equal(75, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(3, PlayerPrefs.GetInt("Star_Wardrobe"));
        Assert.True(Saw("scene: Map"));
        AssertNoErrors();
    }

    [Fact]
    public void Wardrobe_EasyModeRefusesAWrongPieceOverARightOneAndUnlocksTheNextRoom()
    {
        PlayerPrefs.SetInt("easy_mode", 1);
        Do("scene MiniGameWardrobe", "wait 7");
        WardrobeItem[] look = Look(0);
        Wear(Piece(x => x == look[0]));
        // The wrong piece is a hat outside the look, so it competes with look[0] for the same
        // slot.
        int wrong = Piece(x => x.itemType == WardrobeItemType.Hat && !look.Contains(x));
        WardrobeItem wrongHat = Strip(wrong).item;
        Wear(wrong);
        Assert.Same(look[0], MiniGameWardrobe.instance.character.GetItem(WardrobeItemType.Hat));
        // The refused hat stays in its strip slot rather than being swapped out.
        Assert.Same(wrongHat, Strip(wrong).item);
        foreach (WardrobeItem item in look.Skip(1)) Wear(Piece(x => x == item));
        Do("wait 2", "tap Canvas/PhotoPanel/Photo", "wait 130");
        Assert.InRange(IndexOf("sound: hp-18"), 0, IndexOf("scene: Map"));
        // Expected saves: the easy star is 1, the wedding unlock is 1, and currentLevelEasyMode
        // reaches 3.
        Assert.Equal(new[] { 1, 1, 3 }, new[] { PlayerPrefs.GetInt("Star_WardrobeEasyMode"), PlayerPrefs.GetInt("Unlock_WeddingEasyMode"), PlayerPrefs.GetInt("currentLevelEasyMode") });
        AssertNoErrors();
    }

    // The strip as a scene may set it (page and neighbour counts): Init's page count lays it out, a piece sits at its centre,
    // and a swipe moves it one piece, the pieces kept in their ring order.
    static WardrobeItem[] Pieces() { return Enumerable.Range(0, 12).Select(i => Strip(i).item).ToArray(); }
    static WardrobeItem Centred()
    {
        Transform strip = Find("Canvas/Wardrobe/Strip").transform;
        // A piece is centred when its x is within 1 unit of the strip's x. The result is null when
        // none is, and SingleOrDefault throws if two are.
        return Enumerable.Range(0, 12).Select(Strip).SingleOrDefault(p => Mathf.Abs(p.transform.position.x - strip.position.x) < 1)?.item;
    }
    static bool InRing(WardrobeItem[] ring)
    {
        int[] at = Pieces().Select(p => System.Array.IndexOf(ring, p)).ToArray();
        // at[i] is the ring position of slot i's item. Each next slot must hold the next ring
        // item, with wraparound: if slot 11 holds ring 4, slot 0 must hold ring 5.
        return Enumerable.Range(0, 12).All(i => at[(i + 1) % 12] == (at[i] + 1) % 12);
    }

    [Fact]
    public void Wardrobe_AStripSetForFivePiecesAndTwoNeighboursCentresAPieceAndSwipesOneAtATimeInOrder()
    {
        Engine.LoadScene("MiniGameWardrobe");
        ScrollRectEndless scroll = Find("Canvas/Wardrobe/Strip").GetComponent<ScrollRectEndless>();
        // The private counts are set after loading but before the first wait, so they are already
        // in place when the strip lays itself out.
        World.Set(scroll, "m_PageItemsCount", 5);
        World.Set(scroll, "m_PageNeighborsCount", 2);
        Do("wait 7");
        WardrobeItem[] ring = Pieces();
        int middle = System.Array.IndexOf(ring, Centred());
        Assert.NotEqual(-1, middle);
        Do("drag Canvas/Wardrobe/Strip 640 100 940 100", "wait 6");
        // A 300 px drag to the right brings the previous piece to the centre. (middle + 11) % 12
        // is middle - 1 with wraparound, so middle 0 gives 11.
        Assert.Same(ring[(middle + 11) % 12], Centred());
        Assert.True(InRing(ring));
        // Two left drags from middle - 1 pass back through middle and end on middle + 1.
        Do("drag Canvas/Wardrobe/Strip 640 100 340 100", "wait 6", "drag Canvas/Wardrobe/Strip 640 100 340 100", "wait 6");
        Assert.Same(ring[(middle + 1) % 12], Centred());
        Assert.True(InRing(ring));
        AssertNoErrors();
    }

    // Tintamarresque: a picture fits when its friends stand (floor or stool) where the friends stand now.
    static int Picture(bool fits)
    {
        Transform strip = Find("Canvas/Scroll/Pictures").transform;
        var game = MiniGameTintamarresque.instance;
        // Returns the index of the first active picture whose states do or do not equal the game's
        // current states, as `fits` asks. First throws if none qualifies.
        return Enumerable.Range(0, strip.childCount).First(i => strip.GetChild(i).gameObject.activeSelf
            && strip.GetChild(i).GetComponent<Tintamarresque>().tintamarresque.IsEquals(game.currentStates) == fits);
    }

    [Fact]
    public void Tintamarresque_FiveFittingPicturesPayAStarEachAndSaveStarTintamarresque()
    {
        PlayerPrefs.SetInt("Tutorial_Tintamarresque", 1);
        Do("scene MiniGameTintamarresque", "wait 12", "tap Canvas/Hold");
        // Tapping Hold saves tintamarresqueButton as 1 and hides the tutorial button.
        Assert.Equal(1, PlayerPrefs.GetInt("tintamarresqueButton"));
        Assert.False(Find("Canvas/Hold/TutorialButton").activeSelf);
        for (int photo = 0; photo < 5; photo++)
            Do($"tap Canvas/Scroll/Pictures/#{Picture(true)}", "wait 1.5", "tap Canvas/PhotoPanel/Photo", "wait 10");
        Assert.Equal(125, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(5, PlayerPrefs.GetInt("Star_Tintamarresque"));
        Assert.True(Saw("scene: Map"));
        AssertNoErrors();
    }

    [Fact]
    public void Tintamarresque_AMissCrossesFacesAndPaysNothingAndStarsFollowTheShareOfPhotos()
    {
        PlayerPrefs.SetInt("Tutorial_Tintamarresque", 1);
        Do("scene MiniGameTintamarresque", "wait 12");
        int miss = Picture(false);
        Do($"tap Canvas/Scroll/Pictures/#{miss}", "wait 0.5", $"tap Canvas/Scroll/Pictures/#{Picture(true)}", "wait 0.6"); // a tap while it slides keeps the first
        // At least one of the three faces is expected to show the "cross" skin after the miss.
        Assert.Contains("cross", Enumerable.Range(1, 3).Select(i => Find("Selected/Face" + i).GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.skin.name));
        Assert.True(Saw("sound: hp-24"));
        Do("wait 12");
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        // After 12 s the missed picture's image is back at local y 0.
        Assert.Equal(0f, Find($"Canvas/Scroll/Pictures/#{miss}/Image").transform.localPosition.y);
        Do($"tap Canvas/Scroll/Pictures/#{Picture(true)}", "wait 1.5");
        Assert.True(Find("Selected/Face3").transform.localScale.x < 0); // the picture flips the third face, round after round
        Do("tap Canvas/PhotoPanel/Photo", "wait 130");
        Assert.Equal(25, PlayerPrefs.GetInt("Coins"));
        // One fitting photo pays 25 coins and gives one star.
        Assert.Equal(1, PlayerPrefs.GetInt("Star_Tintamarresque")); // 1 of 5
        Assert.True(Saw("scene: Map"));
        AssertNoErrors();
    }

    // On a tall phone (19.5:9, none of the four laid-out ratios) the photo button waits below the screen until a fit, as on 16:9.
    [Fact]
    public void PhotoButtonWaitsBelowTheScreenOnATallPhone()
    {
        // Restarts the host at 2340x1080 on the same PlayerPrefs path, a ratio wider than 16:9.
        Host.Start(1, PlayerPrefs.path, 2340, 1080);
        PlayerPrefs.SetInt("Tutorial_Tintamarresque", 1);
        // The photo is tapped before anything fits, so it must pay nothing.
        Do("scene MiniGameWardrobe", "wait 7", "tap Canvas/PhotoPanel/Photo 1170 840", "wait 5");
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Do("scene MiniGameTintamarresque", "wait 12");
        Assert.True(Find("Canvas/PhotoPanel/Photo").transform.position.y < 0);
        Do($"tap Canvas/Scroll/Pictures/#{Picture(true)}", "wait 1.5");
        // Precision 1 compares to one decimal place: once a picture fits, the button rises to y
        // 205.
        Assert.Equal(205f, Find("Canvas/PhotoPanel/Photo").transform.position.y, 1);
        Do("tap Canvas/PhotoPanel/Photo", "wait 1");
        Assert.True(Find("Canvas/PhotoPanel/Photo").transform.position.y < 0);
        AssertNoErrors();
    }
}
