using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

namespace FenveFen
{
    public static class Utils
    {
        #region Globals
        private const string UID_KEY = "uid";
        #endregion

        #region Collections
        /// <summary>
        /// Shuffles the array in place (UnityEngine.Random) and returns it.
        /// </summary>
        public static T[] Shuffle<T>(this T[] array)
        {
            ShuffleItems(array);
            return array;
        }

        /// <summary>
        /// Shuffles the list in place (UnityEngine.Random) and returns it.
        /// </summary>
        public static List<T> Shuffle<T>(List<T> list)
        {
            ShuffleItems(list);
            return list;
        }

        private static void ShuffleItems<T>(IList<T> items)
        {
            for (int i = items.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                T tmp = items[i];
                items[i] = items[j];
                items[j] = tmp;
            }
        }

        public static T ToEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }
        #endregion

        #region Device
        /// <summary>
        /// The id of this install: made once, then kept in PlayerPrefs.
        /// </summary>
        public static string GetUID()
        {
            string uid = PlayerPrefs.GetString(UID_KEY, string.Empty);
            if (uid.Length == 0)
            {
                uid = Guid.NewGuid().ToString();
                PlayerPrefs.SetString(UID_KEY, uid);
                PlayerPrefs.Save();
            }
            return uid;
        }

        /// <summary>
        /// Unix time in seconds.
        /// </summary>
        public static int GetCurrentTimestamp()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
        #endregion

        #region Animation
        /// <summary>
        /// Loops the animation on track 0.
        /// </summary>
        public static void SetSpineAnimation(SkeletonAnimation animation, string name)
        {
            animation.state.SetAnimation(0, name, true);
        }
        #endregion

        #region Coroutines
        /// <summary>
        /// Waits real seconds, so it also runs while Time.timeScale is 0.
        /// </summary>
        public static IEnumerator WaitForRealSeconds(float time)
        {
            float end = Time.realtimeSinceStartup + time;
            while (Time.realtimeSinceStartup < end)
            {
                yield return null;
            }
        }
        #endregion
    }
}
