using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Lombard, clearing, album, showroom, bath eraser.</summary>
public class RoomGamesTests : GameTest
{
    // Lombard: a random round (seeded) walks the pig to its spot, counts the round under `Clearing` and opens the clearing game.
    [Theory]
    [InlineData(9, 1)] // round 2: the street pans on to the next shop, the pig at the start
    [InlineData(4, 2)] // round 4: the street pans, then the pig walks on to the finish, counted twice
    public void Lombard_RoundWalksThePigOnThenOpensClearing(int seed, int rounds)
    {
        // The seed is set before the scene loads so the Lombard's random round repeats each run.
        Random.InitState(seed);
        Do("scene MiniGameLombard", "wait 5");
        Assert.True(Saw("scene: MiniGameCabinetWardrobe"));
        Assert.Equal(rounds, PlayerPrefs.GetInt("Clearing"));
        // "Finish" is logged only on the round where the pig walks on to the finish.
        Assert.Equal(rounds == 2, Saw("log: Finish"));
        AssertNoErrors();
    }

    // Clearing: the dust of camera n (screen centre x 420, 960, 1500; y 540) is cleared by three touches (brush 40 of 100x75).
    static string[] Clear(int x) { return new[] { $"touch {x - 97} 483", $"touch {x + 32} 483", $"touch {x - 97} 597" }; }

    [Fact]
    public void Clearing_EachKindOfCameraOpensAndTheNewOnePaysAStarAndGoesToMap()
    {
        Do("scene MiniGameLombard", "wait 5");
        Do(Clear(420).Concat(Clear(960)).Concat(Clear(1500)).ToArray());
        Assert.Equal(3, Engine.Logged.Count(l => l == "sound: clear"));
        Assert.True(Saw("sound: hp-65") && Saw("sound: electric-ware"));
        // Only the newly found camera sparks.
        Assert.Single(new[] { 1, 2, 3 }, i => Find("Camera" + i + "/Sparks").activeSelf);
        Do("wait 3");
        Assert.True(Saw("sound: hp-66") && Saw("sound: hp-97") && Saw("sound: hp-98") && Saw("scene: Map"));
        // The new camera pays 50 coins and one star.
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Star_CabinetWardrob"));
        AssertNoErrors();
    }

    [Fact]
    public void Clearing_OnlyTouchesOnTheDustCountAndTheCameraOpensPastThreeFifths()
    {
        Do("scene MiniGameLombard", "wait 5");
        // 690 540 falls between the first two cameras and clears no dust. The touches on camera
        // 1's dust reach 43 %, below the three-fifths needed.
        Do("touch 690 540", "touch 323 483", "touch 323 483", "touch 323 483", "touch 452 483", "wait 0.5"); // 43 % cleared
        Assert.False(Saw("sound: clear"));
        Do("touch 323 597"); // 61 %
        Assert.True(Saw("sound: clear"));
    }

    // Album: photo i of a page lies at (160 + 200 (i-1)%2, 840 - 200 (i-1)/2); a right photo's place shows the same picture.
    static Image Img(string path) { return Find(path).GetComponent<Image>(); }
    static string Page(int p) { return "Canvas/Album/Page" + p + "/"; }
    /// <summary>
    /// Places are numbered 1 to 4, so 0 means the photo belongs on no place of this page.
    /// </summary>
    static int PlaceOf(int p, int i) { return Enumerable.Range(1, 4).FirstOrDefault(k => Img(Page(p) + "Place" + k).sprite == Img(Page(p) + "Photo" + i).sprite); }
    static void DragTo(int p, int i, Vector3 to)
    {
        Vector3 at = Find(Page(p) + "Photo" + i).transform.position;
        Do($"drag {Page(p)}Photo{i} {(int)at.x} {(int)at.y} {(int)to.x} {(int)to.y}", "wait 0.5");
    }
    static void FillPage(int p)
    {
        // Only the four photos that match a place are dragged; the others are left where they are.
        for (int i = 1; i <= 8; i++) if (PlaceOf(p, i) > 0) DragTo(p, i, Find(Page(p) + "Place" + PlaceOf(p, i)).transform.position);
    }

    [Fact]
    public void Album_FullPagesTurnAndTheLastHandsEightPhotosToTheShowroom()
    {
        Do("scene MiniGameCabinetAlbum");
        // Taken before filling, since full pages hide: k = 5 reads Page2 Place2.
        Sprite[] first = Enumerable.Range(0, 8).Select(k => Img(Page(k / 4 + 1) + "Place" + (k % 4 + 1)).sprite).ToArray();
        for (int p = 1; p <= 5; p++) FillPage(p);
        // The photo sound is heard four times over the five pages.
        Assert.Equal(4, Engine.Logged.Count(l => l == "sound: album_photo"));
        Assert.True(Saw("animation: Canvas/Album plays ForthPage") && Saw("sound: hp-69"));
        Do("wait 4");
        Assert.True(Saw("scene: Showroom"));
        Assert.Equal(5, PlayerPrefs.GetInt("Star_Album"));
        // The showroom wall shows, in order, the pictures of the first two pages' places.
        Assert.Equal(first, Enumerable.Range(1, 8).Select(i => Img("Wall/Photo" + i).sprite));
        AssertNoErrors();
    }

    [Fact]
    public void Album_WrongOrMisplacedPhotosGoBackAndEachFullPageLightsAStar()
    {
        Do("scene MiniGameCabinetAlbum");
        // "wrong" is the first photo with no place on page 1, and "right" the first that has one.
        int wrong = Enumerable.Range(1, 8).First(i => PlaceOf(1, i) == 0), right = Enumerable.Range(1, 8).First(i => PlaceOf(1, i) > 0);
        Vector3 home = Find(Page(1) + "Photo" + wrong).transform.position;
        DragTo(1, wrong, Find(Page(1) + "Place1").transform.position);
        // Dropped at the screen centre, off any place, the right photo goes back and is not used
        // up.
        DragTo(1, right, new Vector3(960, 540));
        Assert.Equal(home, Find(Page(1) + "Photo" + wrong).transform.position);
        Assert.True(Find(Page(1) + "Photo" + wrong).activeSelf && Find(Page(1) + "Photo" + right).activeSelf);
        // While a place is empty it shows at half alpha.
        Assert.All(Enumerable.Range(1, 4), k => Assert.Equal(0.5f, Img(Page(1) + "Place" + k).color.a));
        FillPage(1);
        // One full page lights one star, then the next page replaces it.
        Assert.True(Find("Canvas/Hud/Stars/star1/active").activeSelf && !Find("Canvas/Hud/Stars/star2/active").activeSelf);
        Assert.True(!Find(Page(1).TrimEnd('/')).activeSelf && Find(Page(2).TrimEnd('/')).activeSelf);
    }

    // Showroom: the album's studio photos win 125 coins (the outdoor prize, 250, needs an outdoor album the game never picks).
    [Fact]
    public void Showroom_WallSlidesInThenPaysTheAlbumPrizeAndOpensMap()
    {
        Do("scene MiniGameCabinetAlbum");
        for (int p = 1; p <= 5; p++) FillPage(p);
        Do("wait 3");
        Assert.True(Saw("scene: Showroom") && Saw("sound: applause"));
        Do("wait 3");
        // The wall has slid in by now, but the prize is not paid until 1.6 s later.
        Assert.Equal(Vector3.zero, Find("Wall").transform.position);
        Assert.True(Saw("sound: hp-80"));
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Do("wait 1.6");
        Assert.Equal(125, PlayerPrefs.GetInt("Coins"));
        Do("wait 2");
        Assert.True(Saw("scene: Map"));
        AssertNoErrors();
    }

    // Bath: the picture (400x300 shown at 800x600 in the screen's middle) loses a 20x20 block of its pixels at each drag point; the backdrops fit 1920x1080.
    // Read from what `ls` prints.
    [Fact]
    public void Bath_DragClearsBlocksAndBackdropsFillTheScreenOnTheirAxes()
    {
        // The drag runs along one row of the picture; the blocks it clears are checked below.
        Do("scene BathEraser", "drag Canvas/Bath 660 340 860 340");
        var shown = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        // ls writes to the console. The finally puts the console back even when the command
        // throws.
        System.Console.SetOut(shown);
        try { Do("ls"); }
        finally { System.Console.SetOut(console); }
        string[] lines = shown.ToString().Split(System.Environment.NewLine);
        // 1.778 is 1920 / 1080: the backdrop is stretched to fill the screen on each axis.
        Assert.Contains("Backdrop scale 1.778 x 2 sprite bath_backdrop", lines);
        Assert.Contains("Floor scale 1.778 x 0.5 sprite bath_floor", lines);
        // 2000 cleared pixels is the 100 x 20 area from x 70..169 and y 50..69.
        Assert.Contains("  Bath transparent 2000 in x 70..169, y 50..69", lines);
    }
}
