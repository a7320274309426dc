/*
 * Chooses the known aspect ratio closest to the screen's width divided by its height. It checks
 * every entry in the table on each read and returns the one with the smallest absolute difference,
 * so the result always comes from the table, even for screens far from any entry.
 */
using UnityEngine;

namespace FenveFen
{
    /// <summary>
    /// Tells which of the known screen aspect ratios the screen is closest to.
    /// </summary>
    public static class AspectManager
    {
        #region Types
        public class AspectRatio
        {
            public enum AspectRatioType
            {
                Resolution_4x3,
                Resolution_16x9,
                Resolution_16x10,
                Resolution_16x8,
                Resolution_9x16
            }

            public readonly AspectRatioType type;
            public readonly float ratio;

            public AspectRatio(AspectRatioType type, float ratio)
            {
                this.type = type;
                this.ratio = ratio;
            }
        }
        #endregion

        #region Globals
        private static readonly AspectRatio[] m_AspectRatios =
        {
            new AspectRatio(AspectRatio.AspectRatioType.Resolution_4x3, 4f / 3f),
            new AspectRatio(AspectRatio.AspectRatioType.Resolution_16x9, 16f / 9f),
            new AspectRatio(AspectRatio.AspectRatioType.Resolution_16x10, 16f / 10f),
            new AspectRatio(AspectRatio.AspectRatioType.Resolution_16x8, 16f / 8f),
            new AspectRatio(AspectRatio.AspectRatioType.Resolution_9x16, 9f / 16f)
        };

        /// <summary>
        /// The known ratio closest to Screen.width / Screen.height.
        /// </summary>
        public static AspectRatio currentAspectRatio
        {
            get
            {
                // The cast to float keeps the division from dropping the fraction: 1920 / 1080
                // becomes 1.777…, not 1.
                float screenRatio = (float)Screen.width / Screen.height;
                AspectRatio closest = m_AspectRatios[0];
                for (int i = 1; i < m_AspectRatios.Length; i++)
                {
                    // The strict less-than keeps the earlier entry when two are equally close.
                    // Example: 2340 by 1080 gives 2.167, which is 0.167 from 16x8 and 0.389 from
                    // 16x9, so 16x8 is chosen. A portrait 1080 by 1920 gives exactly 0.5625, so
                    // 9x16 is chosen.
                    if (Mathf.Abs(m_AspectRatios[i].ratio - screenRatio) < Mathf.Abs(closest.ratio - screenRatio))
                    {
                        closest = m_AspectRatios[i];
                    }
                }
                return closest;
            }
        }
        #endregion
    }
}
