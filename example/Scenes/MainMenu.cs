/*
 * Builds the main menu scene. On the first visit it also creates the objects that stay alive
 * across scenes: the Player with its item and costume databases, the scene loader with its loading
 * canvas, and the listeners. The menu itself has a character animation, a transparent flashlight
 * overlay and buttons wired to MainMenuController. Settings, language and quit panels come from
 * MenuPanels.
 */
using FenveFen;
using Spine.Unity;
using UnityEngine;

public static partial class World
{
    /// <summary>
    /// These four arrays are read in parallel: index i of each describes item i, and the loop takes
    /// its count from the aliases.
    /// </summary>
    static readonly string[] s_ItemAliases = { "tripod", "lens", "flash", "umbrella", "reflector", "battery", "costumes", "frame" };
    static readonly string[] s_ItemNames = { "Tripod", "Lens", "Flash", "Umbrella", "Reflector", "Battery", "Costumes", "Frame" };
    static readonly int[] s_ItemPrices = { 100, 150, 200, 250, 300, 400, 200, 500 };
    /// <summary>
    /// Only the lens and the costumes have a maximum state of 3; every other item has 0.
    /// </summary>
    static readonly int[] s_ItemMaxStates = { 0, 3, 0, 0, 0, 0, 3, 0 };

    /// <summary>The objects kept alive from the first scene on: the player with the item and costume databases, the loader and the listeners.</summary>
    static void KeptAlive()
    {
        var items = new Item[s_ItemAliases.Length];
        for (int i = 0; i < items.Length; i++)
            items[i] = New<Item>("m_ID", i, "m_Alias", s_ItemAliases[i], "m_Name", s_ItemNames[i], "m_Sprite", Art("item_" + s_ItemAliases[i]),
                "m_Price", s_ItemPrices[i], "m_Sounds", new[] { "hp-" + (53 + i) }, "m_MaxState", s_ItemMaxStates[i]);
        var costumes = new CharacterCostume[4];
        for (int c = 0; c < costumes.Length; c++)
        {
            var parts = new WardrobeItem[4];
            for (int p = 0; p < 4; p++)
                parts[p] = New<WardrobeItem>("m_ID", c * 4 + p, "m_ItemType", (WardrobeItemType)p, "m_CostumeId", c + 1, "m_Image", Art("costume" + (c + 1) + "_" + (WardrobeItemType)p));
            // Costumes 1 and 3 (c even) show the body; costumes 2 and 4 do not.
            costumes[c] = New<CharacterCostume>("m_ConstumeID", c + 1, "m_Name", "costume" + (c + 1), "m_ShowBody", c % 2 == 0, "m_Items", parts);
        }
        Add<Player>(Go("Player"), "m_ItemsDB", items, "m_CostumesDB", costumes);
        GameObject loader = Go("SceneLoader");
        Add<SceneLoader>(loader, "m_LoadingView", LoadingCanvas(loader));
        Go("AFKManager").AddComponent<AFKManager>();
        Go("KeyListener").AddComponent<KeyListener>();
        Go("AdEventsListener").AddComponent<AdEventsListener>();
        // KeptAliveExtras and MenuPanels are partial methods, so calling one that no part of World
        // implements does nothing.
        KeptAliveExtras();
    }

    /// <summary>More kept-alive objects other scenes' files add (push, ads).</summary>
    static partial void KeptAliveExtras();
    /// <summary>The menu's panels other files add (settings, language, quit).</summary>
    static partial void MenuPanels(GameObject canvas);

    [Scene(Scenes.MainMenu)]
    static void MainMenu()
    {
        // The kept-alive objects are built only while no Player instance exists, so returning to
        // the menu does not duplicate them.
        if (Player.instance == null) KeptAlive();
        MainCamera();
        var character = Go("Character", null, -3, -2);
        SkeletonAnimation skeleton = Skeleton(character, "Idle", 2f, "TakeFoto", 2f);
        skeleton.skeletonDataAsset.Add("TakeFoto", 2f, ("MakeShot", 1f));
        Set(skeleton, "_animationName", "Idle");
        Set(skeleton, "loop", true);
        GameObject canvas = Canvas();
        // The full-screen flashlight image starts with alpha 0, which makes it invisible.
        var menu = Add<MainMenuController>(Go("MainMenuController"), "m_Flashlight", Set(Image("Flashlight", canvas, 0, 0, Screen.width, Screen.height), "color", new Color(1, 1, 1, 0)),
            "m_CharacterAnimation", skeleton, "m_NextScene", Scenes.Cabinet);
        // Play and PlayEasy call the same PlayMode method, with false and true respectively.
        Button("Play", canvas, menu, "PlayMode", false, 0, -200);
        Button("PlayEasy", canvas, menu, "PlayMode", true, 200, -200);
        Button("CoinShop", canvas, menu, "LoadMoneyStore", null, 800, 450);
        Button("News", canvas, canvas.AddComponent<PN_CanvasCompatibility>(), "NewsBtn", null, 850, 300);
        MenuPanels(canvas);
    }
}
