using FenveFen;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>The showroom: a wall with eight frames slides down into view (3 units a second) and shows the album's photos.</summary>
    [Scene(Scenes.Showroom)]
    static void Showroom()
    {
        MainCamera();
        GameObject canvas = Canvas();
        GameObject wall = Go("Wall", null, 0, 10);
        var photos = new Image[8];
        for (int i = 0; i < photos.Length; i++) photos[i] = Ui("Photo" + (i + 1), wall, -6 + 4 * (i % 4), 2 - 4 * (i / 4), 3, 2).AddComponent<Image>();
        Add<ShowroomController>(wall, "m_MovePosition", Vector3.zero, "m_Photos", photos, "m_MoneyText", Label("Coins", canvas, "", 800, 480));
    }
}
