using UnityEngine;

public static partial class World
{
    /// <summary>The bath: a backdrop filling the screen on both axes, a floor strip filling its width only, and a
    /// 400x300 picture to erase shown at twice its size in the screen's middle.</summary>
    [Scene("BathEraser")]
    static void BathEraser()
    {
        MainCamera();
        Add<FullScreenSprite>(Add<SpriteRenderer>(Go("Backdrop"), "sprite", Art("bath_backdrop", 1000, 500)).gameObject, "m_ScaleX", true, "m_ScaleY", true);
        GameObject floor = Add<SpriteRenderer>(Go("Floor", null, 0, -4), "sprite", Art("bath_floor", 1000, 200)).gameObject;
        floor.transform.localScale = new Vector3(1, 0.5f, 1);
        Add<FullScreenSprite>(floor, "m_ScaleX", true);
        GameObject canvas = Canvas();
        Add<EraseTexture>(Ui("Bath", canvas, 0, 0, 800, 600), "m_Canvas", canvas.GetComponent<Canvas>(),
            "m_CurrentTexture", new Texture2D(400, 300) { name = "bath" });
    }
}
