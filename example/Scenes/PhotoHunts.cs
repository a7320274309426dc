using System.Linq;
using FenveFen;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    // The photo hunts. Each target is "Name Kind X": a spawner at X of the moving world holding the target.
    // Kinds: S still, M moving, W moving by waypoints, L a couple linked (Bride, Groom: two catches), D spawned by time.
    [Scene(Scenes.MiniGameMapHotel)] static void MiniGameMapHotel() { Hunt(1, "Guest S 0", "Porter M 8", "Maid S 16"); }
    [Scene(Scenes.MiniGameMapWedding)] static void MiniGameMapWedding() { Hunt(3, "Couple L 0", "Priest S 8", "Guest M 16"); }
    [Scene(Scenes.MiniGameMapCastle)] static void MiniGameMapCastle() { Hunt(7, "Knight S 0", "Fish M 8", "Crow W 16"); }
    [Scene(Scenes.MiniGameMapGhetto)] static void MiniGameMapGhetto() { Hunt(5, "Rapper S 0", "Dog M 8", "SuperHeroFly W 16"); }
    [Scene(Scenes.MiniGameMapObservatory)] static void MiniGameMapObservatory() { Hunt(9, "Astronomer S 0", "Satelite D 4", "Comet W 16"); }

    /// <summary>A hunt: screen-edge strips tagged MapBorders, a world with turning borders at its ends and the targets' spawners, the camera's HUD.</summary>
    static void Hunt(int level, params string[] targets)
    {
        Camera camera = MainCamera();
        foreach (float x in new[] { -8.89f, 8.89f }) Box(Go(x < 0 ? "ScreenLeft" : "ScreenRight", null, x), 1, 12).tag = "MapBorders";
        GameObject world = Go("World");
        foreach (float x in new[] { -10f, 24f }) Box(Go(x < 0 ? "LeftEnd" : "RightEnd", world, x), 0.5f, 12).gameObject.AddComponent<MapBorder>();
        foreach (string[] e in targets.Select(t => t.Split(' ')))
        {
            GameObject spawner = Go(e[0] + "Spawner", world, int.Parse(e[2]), -2);
            var spawned = new[] { Target(e[0], e[1][0], spawner) };
            Inactive(spawned[0].gameObject);
            if (e[1] == "D") Add<MapObjectDelaySpawner>(spawner, "m_SpawnObjects", spawned, "m_Cooldown", 10f);
            else Add<MapObjectSpawner>(Box(spawner, 2, 2, false).gameObject, "m_SpawnObjects", spawned);
        }

        GameObject canvas = Canvas();
        Image Hidden(string name) { Image i = Image(name, canvas); Inactive(i.gameObject); return i; }
        var game = Add<MiniGameMap>(Go("MiniGameMap"), "m_MovingTarget", world.transform, "m_Canvas", canvas.GetComponent<Canvas>(), "m_MainCamera", camera,
            "m_FlashLight", Image("Flash", canvas, 0, 0, Screen.width, Screen.height), "m_FocusImage", Hidden("Focus"), "m_CoinImage", Hidden("Coin"),
            "m_PhotoImage", Hidden("Photo"), "m_CameraImage", Image("CameraImage", canvas), "m_LensAnimator", Ui("Lens", canvas).AddComponent<Animator>(),
            "m_TargetPanel", Hidden("TargetPanel"), "m_MiniTargetPanel", Hidden("MiniTargetPanel"),
            "m_BatteryImages", new[] { Image("Battery", canvas), Image("Battery", Inactive(Ui("Battery2", canvas))) },
            "m_PoolMoneyText", Enumerable.Range(0, 4).Select(i => { Text t = Label("Money" + i, canvas); Inactive(t.gameObject); return t; }).ToArray(),
            "m_MapType", level == 7 ? MiniGameMap.MapType.Castle : MiniGameMap.MapType.Bordered, "m_maxNumberOfCharacter", targets.Length + targets.Count(t => t.Contains(" L ")));
        Hud(game, canvas, level, 60);
        if (level != 3) return;
        GameObject buy = Inactive(Ui("BuyLevel", Canvas("BuyCanvas"), 0, 0, 800, 600));
        Button("Exit", buy, game, "Exit", null, -150, -200);
        Button("Action", buy, game, "Action", null, 150, -200);
        Set(game, "m_BuyLevel", buy);
    }

    /// <summary>A target: a skeleton that idles and plays Happy when photographed, paying 20 coins in view, 10 at the screen's edge.
    /// A couple's bride and groom are caught through the couple's collider.</summary>
    static MapPhotoTarget Target(string name, char kind, GameObject parent, float x = 0)
    {
        GameObject go = Go(name, parent, x);
        if (parent.GetComponent<Collider2D>() == null) Box(go, kind == 'L' ? 3 : 1.5f, 2, false);
        MapPhotoTarget t = kind == 'L' ? Add<MapPhotoTargetLink>(go, "m_LinkTargets", new[] { Target("Bride", 'S', go, -0.75f), Target("Groom", 'S', go, 0.75f) })
            : kind == 'M' ? Add<MapMovingPhotoTarget>(go, "m_MovingPosition", new Vector3(4, 0, 0), "m_MovingDuration", 6f)
            : kind == 'S' ? go.AddComponent<MapPhotoTarget>()
            : Add<MapWaypointMovingPhotoTarget>(go, "m_Waypoints", new[] { new Vector3(-3, 3, 0), new Vector3(-6, 3, 0) }, "m_Speed", 4f, "m_EndIdleAnimation", new[] { "Idle" });
        Set(t, "m_LifeTime", 20);
        if (kind == 'L') return t;
        Set(t, "m_SkeletonAnimation", Skeleton(go, "Idle", 1f, "Happy", 1f));
        Set(t, "m_AnimationIdle", new[] { "Idle" });
        Set(t, "m_EndAnimation", "Happy");
        Set(t, "m_FullReward", 20);
        return Set(t, "m_HalfReward", 10);
    }
}
