using FenveFen;
using UnityEngine;

public static partial class World
{
    /// <summary>The roulette: a wheel of eight sectors and the button under it that starts and stops it.</summary>
    [Scene(Scenes.MiniGameRoulette)]
    static void MiniGameRoulette()
    {
        MainCamera();
        GameObject wheel = Go("Wheel");
        Box(Go("Button", null, 0, -4), 2, 1).gameObject.AddComponent<ButtonScript>();
        var game = Add<MiniGameRoulette>(Go("MiniGameRoulette"), "m_RouletteGameObject", wheel, "highSpeed", 60, "maxHighSpeed", 360);
        Hud(game, Canvas(), 8, 0);
    }
}
