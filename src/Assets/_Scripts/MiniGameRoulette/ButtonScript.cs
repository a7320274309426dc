/*
 * Handles clicks on the roulette while it is not paused. The first click records the time, and a
 * click more than two seconds later marks the second tap and copies highSpeed into lowSpeed.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
    void OnMouseDown()
    {
        if (!MiniGameRoulette.instance.isPause)
        {
            if (!MiniGameRoulette.instance.isFirstTap)
            {
                MiniGameRoulette.instance.isFirstTap = true;
                MiniGameRoulette.instance.time = Time.time;
            }
            else if (MiniGameRoulette.instance.isFirstTap && !MiniGameRoulette.instance.isSecondTap)
            {
                // Clicks that come within two seconds of the first tap are ignored, so the second
                // tap cannot fire early.
                if ((Time.time - MiniGameRoulette.instance.time) > 2)
                {
                    MiniGameRoulette.instance.isSecondTap = true;
                    MiniGameRoulette.instance.lowSpeed = MiniGameRoulette.instance.highSpeed;
                }
            }
        }
    }
}
