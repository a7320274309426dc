/*
 * Builds the map scene. Eleven rooms are laid out in a zigzag row, each with a star group and a
 * button calling its Load method; rooms from the fourth on are hidden behind a Locked button that
 * calls the matching UnLocked method and carries a lock animation. MapController receives the
 * rooms, stars, particle and counter labels, then two map spots leading to the studio and the
 * cabinet. MapAmbience then adds the animated world decor and the references ConfigureObjects
 * places.
 */
using FenveFen;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    // The rooms in MapController's order (its Star_* keys); each name is the suffix of its Load*/UnLocked* method.
    static readonly string[] s_MapRooms = { "Makeup", "Hotel", "Wardrobe", "Wedding", "Tintamarresque", "Ghetto",
        "CabinetWardrobe", "Castle", "Randomize", "Observatory", "Album" };

    /// <summary>A map object leading to a scene; one needing shop items shows its panel (child 0: a backdrop, the item icons, the shop button).</summary>
    static MapObject MapSpot(string name, GameObject parent, float x, float y, Scenes scene, int[] itemIds, string sound)
    {
        // The button is created with no target, and its MapObject OnClick listener is added once
        // the MapObject exists.
        Button button = Button(name, parent, null, null, null, x, y);
        GameObject panel = Inactive(Ui("Panel", button.gameObject, 0, 150, 400, 200));
        Image("Backdrop", panel, 0, 0, 400, 200);
        GameObject items = Ui("Items", panel, 0, 20, 400, 100);
        // Item icons are centred on the panel: with two items the offsets are -50 and 50. Each
        // icon is tinted grey.
        for (int i = 0; i < itemIds.Length; i++) Image("Item" + i, items, -100 * (itemIds.Length - 1) / 2f + 100 * i, 0, 90, 90).color = new Color(0.5f, 0.5f, 0.5f);
        MapObject o = Add<MapObject>(button.gameObject, "m_ObjectScene", scene, "m_RequiredItemIds", itemIds, "m_ItemPanel", panel.transform, "m_Sound", sound);
        button.onClick.AddPersistentListener(o, "OnClick");
        Button shop = Button("Shop", panel, o, "OpenStore", null, 0, -70);
        // The shop button ends up with two persistent listeners, the MapObject's OpenStore and
        // then a GoToSceneExtended OnClick targeting the Shop scene.
        shop.onClick.AddPersistentListener(Add<GoToSceneExtended>(shop.gameObject, "m_TargetScene", Scenes.Shop), "OnClick");
        return o;
    }

    [Scene(Scenes.Map)]
    static void Map()
    {
        MainCamera();
        GameObject canvas = Canvas();
        GameObject ui = Ui("UI", canvas, 0, 0, Screen.width, Screen.height);
        GameObject controller = Go("MapController");
        var rooms = new GameObject[s_MapRooms.Length];
        var roomStars = new GameObject[s_MapRooms.Length];
        for (int i = 0; i < rooms.Length; i++)
        {
            // Rooms step 160 to the right from x -800, so the eleventh sits at 800; even indices
            // sit at y -200 and odd ones at 100.
            rooms[i] = Ui(s_MapRooms[i], ui, -800 + 160 * i, i % 2 == 0 ? -200 : 100, 150, 150);
            // The first star's parent is the star group, which is kept per room and raised 100
            // above the room's centre.
            roomStars[i] = Stars(rooms[i])[0].transform.parent.gameObject;
            roomStars[i].transform.localPosition = new Vector3(0, 100, 0);
        }
        MapController map = Add<MapController>(controller, "m_RoomsSelect", rooms, "m_RoomsStar", roomStars,
            "m_Particle", Inactive(Go("Particle", ui)), "m_UIObjects", ui,
            "m_TextStars", Label("Stars", ui, "", -800, 480), "m_TextCoins", Label("Coins", ui, "", 800, 480), "m_TextPills", Label("Pills", ui, "", 600, 480));
        for (int i = 0; i < rooms.Length; i++)
        {
            // The method name is "Load" plus the room's name, for example LoadMakeup.
            Button sprite = Button("Sprite", rooms[i], map, "Load" + s_MapRooms[i]);
            // From the fourth room (Wedding) on, the Load button is hidden and a Locked button
            // calling, for example, UnLockedWedding takes its place.
            if (i >= 3)
            {
                Inactive(sprite.gameObject);
                Button locked = Button("Locked", rooms[i], map, "UnLocked" + s_MapRooms[i]);
                Skeleton(Go("zamok", locked.gameObject), "Idle", 1f, "Blink", 1f, "Opening", 1.9f);
            }
            Skeleton(Go("flesh", rooms[i]), "animation", 1f);
        }
        // The studio spot requires items 0 and 2, the tripod and the flash by the item table's
        // ids; the cabinet spot requires none, so it gets an empty array.
        Set(map, "m_MapObjects", new[]
        {
            MapSpot("Studio", ui, -400, -420, Scenes.Studio, new[] { 0, 2 }, "hp-44"),
            MapSpot("Cabinet", ui, 400, -420, Scenes.Cabinet, new int[0], "hp-45"),
        });
        MapAmbience();
    }

    /// <summary>The map's world: the ambience objects and the decor ConfigureObjects places for the screen's shape.</summary>
    static void MapAmbience()
    {
        GameObject world = Go("World");
        GameObject observatory = Go("Observatory", world);
        Box(observatory, 1.5f, 1.5f, false);
        // The telescope skeleton is a child of the observatory and is passed to TeleskopScript as
        // its teleskop object.
        Add<TeleskopScript>(observatory, "teleskop", Skeleton(Go("Teleskop", observatory), "Tap", 2f).gameObject);

        GameObject roulette = Go("Roulette", world);
        Box(roulette, 1.5f, 1.5f, false);
        // The roulette's added Rotating animation carries a Start entry.
        Skeleton(roulette, "Idle", 1f).skeletonDataAsset.Add("Rotating", 3f, ("Start", 0.5f));
        Add<RouletteScript>(roulette, "m_AnimationGO", Inactive(Go("Sparks", roulette)));

        GameObject tent = Go("Tent", world);
        Box(tent, 1.5f, 1.5f, false);
        Skeleton(tent, "Idle", 1f, "Tap", 0.6f, "Idle2", 1f, "Tap2", 0.6f);
        tent.AddComponent<TentScript>();

        var lights = new GameObject[3];
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i] = Go("TrafficLights" + (i + 1), world);
            Skeleton(lights[i], "GreenLightPrepare", 1f, "GreenLight", 3f, "RedLightPrepare", 1f, "RedLight", 3f);
            // The traffic lights are numbered 1 to 3 in creation order.
            Add<TrafficLightsScript>(lights[i], "number", i + 1);
        }

        GameObject bridge = Go("Bridge", world);
        SkeletonAnimation bridgeSkeleton = Skeleton(bridge, "CloseBridge", 2f, "ClosedBridge", 1f, "OpenBridge", 2f, "OpenedBridge", 1f);
        // The bridge's skeleton starts on its CloseBridge animation.
        Set(bridgeSkeleton, "_animationName", "CloseBridge");
        bridge.AddComponent<BridgeScript>();

        GameObject blick = Go("Blick", world, 3, 1);
        // The glint starts at half scale, which matches its minScale of 0.5.
        blick.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        SpriteRenderer glint = Add<SpriteRenderer>(blick, "sprite", Art("Blick", 64, 64));
        Add<Blick>(blick, "minScale", 0.5f, "maxScale", 1f, "speedRotation", 90f, "speedView", 1f, "time", 1f, "sr", glint);

        // Water, the lakes, Casper, Ghetto, Castle and Hotel are bare objects created here only to
        // give ConfigureObjects something to place.
        Add<ConfigureObjects>(world, "waterAnimation", Go("Water", world), "lake1", Go("Lake1", world), "lake2", Go("Lake2", world),
            "tent", tent, "trafficlights1", lights[0], "trafficlights2", lights[1], "trafficlights3", lights[2],
            "casper", Go("Casper", world), "roulette", roulette, "bridge", bridge, "observatory", observatory,
            "ghetto", Go("Ghetto", world), "castle", Go("Castle", world), "hotel", Go("Hotel", world));
    }
}
