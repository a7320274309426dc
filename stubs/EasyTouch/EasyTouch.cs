// Stand-in for EasyTouch (Hedgehog Team's touch input asset): the touch-down event with the touch's
// screen position. Only what the game's scripts call.
using UnityEngine;

/// <summary>What EasyTouch tells about a touch.</summary>
public class Gesture
{
    /// <summary>Screen position in pixels.</summary>
    public Vector2 position;
}

public static class EasyTouch
{
    public delegate void TouchDownHandler(Gesture gesture);

    public static event TouchDownHandler On_TouchDown;

    static EasyTouch()
    {
        Engine.OnReset += () => On_TouchDown = null;
    }

    /// <summary>A finger touches the screen at (x, y) pixels (the host's `touch x y` command).</summary>
    public static void RaiseTouchDown(float x, float y)
    {
        if (On_TouchDown != null) On_TouchDown(new Gesture { position = new Vector2(x, y) });
    }
}
