/*
 * Holds one shared settings instance whose only field is an analytics id string.
 */
namespace FenveFen
{
    public static class ProjectSettingsManager
    {
        #region Types
        public class Settings
        {
            public string android_analytics_id = "UA-00000000-0";
        }
        #endregion

        #region Globals
        public static readonly Settings settings = new Settings();
        #endregion
    }
}
