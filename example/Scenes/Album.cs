using FenveFen;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>The album: five pages (all active at start, as the game reads their photos), each with eight photos to drag
    /// (left) and four places (right); 20 studio photos and 4 outdoor sets of 5 (ids 1..40) to pick from.</summary>
    [Scene(Scenes.MiniGameCabinetAlbum)]
    static void MiniGameCabinetAlbum()
    {
        MainCamera();
        GameObject canvas = Canvas();
        var studio = new AlbumPhotoSprite[20];
        for (int i = 0; i < studio.Length; i++) studio[i] = New<AlbumPhotoSprite>("m_ID", i + 1, "m_Sprite", Art("studio" + (i + 1)));
        var outdoor = new AlbumOutdoorPhotoSprite[4];
        for (int o = 0; o < outdoor.Length; o++)
        {
            var set = new AlbumPhotoSprite[5];
            for (int i = 0; i < set.Length; i++) set[i] = New<AlbumPhotoSprite>("m_ID", 21 + o * 5 + i, "m_Sprite", Art("outdoor" + (o * 5 + i + 1)));
            outdoor[o] = New<AlbumOutdoorPhotoSprite>("m_ID", o, "m_Sprites", set);
        }
        GameObject album = Ui("Album", canvas, 0, 0, Screen.width, Screen.height);
        var pages = new GameObject[5];
        var places = new AlbumPhoto[20];
        for (int p = pages.Length - 1; p >= 0; p--) // the first page lies on top
        {
            pages[p] = Ui("Page" + (p + 1), album, 0, 0, Screen.width, Screen.height);
            for (int i = 0; i < 8; i++) Image("Photo" + (i + 1), pages[p], -800 + 200 * (i % 2), 300 - 200 * (i / 2), 150, 150).gameObject.AddComponent<AlbumDragPhoto>();
            for (int i = 0; i < 4; i++) places[p * 4 + i] = Image("Place" + (i + 1), pages[p], 200 + 300 * (i % 2), 150 - 300 * (i / 2), 200, 200).gameObject.AddComponent<AlbumPhoto>();
        }
        // MiniGameAlbum is internal to the game's assembly: added by its type, as the scene file names it.
        var game = (MiniGame)Go("MiniGameAlbum").AddComponent(typeof(MiniGame).Assembly.GetType("MiniGameAlbum"));
        object[] fields = { "m_Animator", Add<Animator>(album, "m_Enabled", false), "m_StudioSprites", studio, "m_OutdoorSprites", outdoor,
            "m_AlbumPages", pages, "m_AlbumPhotoObjects", places, "m_UICanvas", canvas.GetComponent<Canvas>(),
            "m_PhotoDefaultMaterial", new Material(), "m_AudioStream", game.gameObject.AddComponent<AudioSource>() };
        for (int i = 0; i < fields.Length; i += 2) Set(game, (string)fields[i], fields[i + 1]);
        Hud(game, canvas, 10, 120);
    }
}
