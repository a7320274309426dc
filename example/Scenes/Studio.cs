/*
 * Builds the Studio scene. A row of room tiles driven by s_StudioRooms is handed to
 * StudioController together with star groups and the stars, coins and pills labels. Two door
 * colliders lead to the Cabinet and Map scenes, and a Home button returns to the main menu.
 */
using FenveFen;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    // The studio's rooms in StudioController's order: the room's load method and the unlock method of a room locked at first.
    static readonly string[,] s_StudioRooms = { { "Wardrobe", "LoadWardrobe", null }, { "Tintamarresque", "LoadTintamarresque", "UnLockedTintamarresque" },
        { "MakeUp", "LoadMakeUp", null }, { "Cabinet", "LoadCabinet", null }, { "Hotel", "LoadHotel", null }, { "Wedding", "LoadWedding", "UnLockedWedding" },
        { "Ghetto", "LoadGhetto", "UnLockedGhetto" }, { "CabinetWardrob", "LoadCabinetWardrob", "UnLockedCabinetWardrobe" }, { "Castle", "LoadCastle", "UnLockedCastle" },
        { "Randomize", "LoadRandomize", "UnLockedRandomize" }, { "Observatory", "LoadObservatory", "UnLockedObservatory" } };

    [Scene(Scenes.Studio)]
    static void Studio()
    {
        MainCamera();
        GameObject canvas = Canvas();
        var studio = Add<StudioController>(Go("StudioController"));
        GameObject roomsParent = Ui("Rooms", canvas, 0, 0, Screen.width, Screen.height);
        var rooms = new GameObject[s_StudioRooms.GetLength(0)];
        var stars = new GameObject[s_StarKeys.Length];
        for (int i = 0; i < rooms.Length; i++)
        {
            // Example: the Tintamarresque row (i = 1) has an unlock method, so it is locked. Its
            // sprite is hidden and its Locked button calls UnLockedTintamarresque; open rooms
            // instead get an inactive Locked image.
            bool locked = s_StudioRooms[i, 2] != null;
            // The tiles are 160 apart: i = 0 sits at x -800 and the eleventh, i = 10, at x 800.
            rooms[i] = Ui(s_StudioRooms[i, 0], roomsParent, -800 + 160 * i, 0, 150, 300);
            Inactive(Image("Highlight", rooms[i]).gameObject);
            Button("Button", rooms[i], studio, s_StudioRooms[i, 1]);
            Image sprite = Image("Sprite", rooms[i]);
            sprite.raycastTarget = false;
            sprite.gameObject.SetActive(!locked);
            if (locked) Button("Locked", rooms[i], studio, s_StudioRooms[i, 2]);
            else Inactive(Image("Locked", rooms[i]).gameObject);
            // stars is sized by s_StarKeys but indexed by room, so s_StarKeys needs at least as
            // many entries as s_StudioRooms has rows.
            stars[i] = Stars(canvas, "Stars_" + s_StarKeys[i].Substring(5))[0].transform.parent.gameObject;
        }
        Set(studio, "m_RoomsSelect", rooms);
        Set(studio, "m_RoomsStar", stars);
        Set(studio, "m_TextStars", Label("Stars", canvas, "", 600, 480));
        Set(studio, "m_TextCoins", Label("Coins", canvas, "", 800, 480));
        Set(studio, "m_TextPills", Label("Pills", canvas, "", 400, 480));

        Box(Add<Door>(Go("DoorCabinet", null, -6, 3), "m_TargetScene", Scenes.Cabinet).gameObject, 2, 3);
        Box(Add<Door>(Go("DoorMap", null, 6, 3), "m_TargetScene", Scenes.Map).gameObject, 2, 3);
        // Home has no target of its own; its persistent listener calls GoToSceneExtended.OnClick,
        // which is set to MainMenu with a click sound.
        Button home = Button("Home", canvas, null, null, null, -850, 450);
        home.onClick.AddPersistentListener(Add<GoToSceneExtended>(home.gameObject, "m_TargetScene", Scenes.MainMenu, "m_SoundName", "Button - Click"), "OnClick");
    }
}
