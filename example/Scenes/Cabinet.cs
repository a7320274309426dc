/*
 * Builds the cabinet scene: three rooms side by side, each a CabinetObjectUI holding a voice clip
 * name, the scene it leads to and an inactive highlight. The rooms are handed to a
 * CabinetController in order, and a Map button calls the controller's LoadMap.
 */
using FenveFen;
using UnityEngine;

public static partial class World
{
    [Scene(Scenes.Cabinet)]
    static void Cabinet()
    {
        MainCamera();
        GameObject canvas = Canvas();
        var rooms = new (string name, string voice, Scenes scene)[] { ("Studio", "hp-44", Scenes.Studio), ("Album", "hp-45", Scenes.MiniGameCabinetAlbum), ("Wardrobe", "hp-46", Scenes.MiniGameLombard) };
        var objects = new CabinetObject[rooms.Length];
        for (int i = 0; i < rooms.Length; i++)
        {
            // The rooms sit at x -600, 0 and 600; each highlight is 420 square, a little larger
            // than its 400 room.
            GameObject room = Image(rooms[i].name, canvas, -600 + 600 * i, 0, 400, 400).gameObject;
            objects[i] = Add<CabinetObjectUI>(room, "m_Sound", rooms[i].voice, "m_Scene", rooms[i].scene, "m_Highlight", Inactive(Image("Highlight", room, 0, 0, 420, 420).gameObject));
        }
        var cabinet = Add<CabinetController>(Go("CabinetController"), "m_CabinetObjects", objects);
        Button("Map", canvas, cabinet, "LoadMap", null, 800, 450);
    }
}
