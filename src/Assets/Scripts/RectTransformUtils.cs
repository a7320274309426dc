/*
 * Extension that moves a RectTransform's pivot to its centre while keeping the rect where it was
 * on screen.
 */
using UnityEngine;

namespace FenveFen
{
    public static class RectTransformUtils
    {
        public static void CenterPivot(this RectTransform rt)
        {
            // Get previous pivot and target pivot (in (0;0) -> (1;1) range)
            Vector2 prev_pivot = rt.pivot;
            Vector2 target_pivot = Vector2.one * 0.5f;

            // Set new pivot without changing position
            rt.pivot = target_pivot;
            Vector2 delta = target_pivot - prev_pivot;
            // With pivot (0,0), sizeDelta 200x100 and scale 1, delta is (0.5,0.5), which shifts
            // the position by (100,50). sizeDelta equals the real size only when the anchors meet
            // at one point.
            rt.anchoredPosition += MultiplyV2(delta, rt.sizeDelta, rt.localScale);
        }

        public static Vector2 MultiplyV2(params Vector2[] items)
        {
            // Component-wise product starting from (1,1); null or no arguments yield (1,1).
            Vector2 res = Vector2.one;
            if (items != null)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    res.x *= items[i].x;
                    res.y *= items[i].y;
                }
            }
            return res;
        }
    }
}
