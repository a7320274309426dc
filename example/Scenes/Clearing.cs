using FenveFen;
using UnityEngine;

public static partial class World
{
    /// <summary>The cabinet wardrobe: three cameras under dust. Each camera object renders its dust mask (100x75) into a
    /// render texture; the dust (3 x 2.25 units) is where touches count; the eraser's brush is a 40x40 opaque texture.</summary>
    [Scene(Scenes.MiniGameCabinetWardrobe)]
    static void MiniGameCabinetWardrobe()
    {
        Camera main = MainCamera();
        GameObject canvas = Canvas();
        var cameras = new CameraObject[3];
        var objects = new GameObject[3];
        for (int i = 0; i < cameras.Length; i++)
        {
            GameObject go = objects[i] = Go("Camera" + (i + 1), null, -5 + 5 * i, 0);
            Add<Camera>(go, "targetTexture", new RenderTexture(100, 75, 0));
            cameras[i] = Add<CameraObject>(go, "m_FX", Inactive(Go("Sparks", go)), "m_BrokenSprite", Art("camera_broken"), "m_NewSprite", Art("camera_new"),
                "m_ObjectRenderer", Go("Picture", go).AddComponent<SpriteRenderer>());
            Add<MaskCamera>(go, "dust", Add<SpriteRenderer>(Go("Dust", go), "sprite", Art("dust", 300, 225)).gameObject,
                "eraser_material", new Material { mainTexture = new Texture2D(40, 40) });
        }
        var game = Add<MiniGameClearing>(Go("MiniGameClearing"), "m_CameraObjects", cameras, "m_CameraGameObjects", objects,
            "m_CamerasPosition", new Vector3[3], "m_CoinsAmount", Label("CoinsAmount", canvas), "m_maxNumberOfCharacter", 1, "guiCamera", main);
        Hud(game, canvas, 6, 60);
    }
}
