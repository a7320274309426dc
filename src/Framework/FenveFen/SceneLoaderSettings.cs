using System.Collections.Generic;

namespace FenveFen
{
    public static class SceneLoaderSettings
    {
        #region Globals
        /// <summary>
        /// Scenes where the photo hunt runs no timer (the castle hunt ends at its turn).
        /// </summary>
        public static readonly List<Scenes> not_allowed_timer = new List<Scenes>
        {
            Scenes.MiniGameMapCastle
        };
        #endregion
    }
}
