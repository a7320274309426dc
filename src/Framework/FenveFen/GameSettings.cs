/*
 * Stores four on/off settings in PlayerPrefs as the integers 1 or 0, each read back with its own
 * default. Every setter goes through SetFlag, which writes and saves at once.
 */
using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs: easy mode ("easy_mode", off by default),
/// music, sounds and vibration ("music_enabled", "sounds_enabled", "vibro_enabled": 1/0, on by default).
/// </summary>
public static class GameSettings
{
    #region Globals
    private const string EASY_MODE_KEY = "easy_mode";
    private const string MUSIC_KEY = "music_enabled";
    private const string SOUNDS_KEY = "sounds_enabled";
    private const string VIBRO_KEY = "vibro_enabled";
    #endregion

    #region Easy mode
    public static void EnableEasyMode(bool param)
    {
        SetFlag(EASY_MODE_KEY, param);
    }

    public static bool IsEasyModeEnabled()
    {
        // Only a stored 1 counts as on, and a missing key reads as 0, so easy mode starts off.
        return PlayerPrefs.GetInt(EASY_MODE_KEY, 0) == 1;
    }
    #endregion

    #region Music
    public static void EnableMusic(bool param)
    {
        SetFlag(MUSIC_KEY, param);
    }

    public static bool IsMusicEnabled()
    {
        // A missing key defaults to 1, so music is on until turned off; any stored value other
        // than 1 reads as off.
        return PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1;
    }
    #endregion

    #region Sounds
    public static void EnableSounds(bool param)
    {
        SetFlag(SOUNDS_KEY, param);
    }

    public static bool IsSoundsEnabled()
    {
        return PlayerPrefs.GetInt(SOUNDS_KEY, 1) == 1;
    }
    #endregion

    #region Vibration
    public static void EnableVibro(bool param)
    {
        SetFlag(VIBRO_KEY, param);
    }

    public static bool IsVibroEnabled()
    {
        return PlayerPrefs.GetInt(VIBRO_KEY, 1) == 1;
    }
    #endregion

    #region Helpers
    private static void SetFlag(string key, bool param)
    {
        PlayerPrefs.SetInt(key, param ? 1 : 0);
        // Saving on each change writes the prefs to disk right away rather than leaving the value
        // only in memory.
        PlayerPrefs.Save();
    }
    #endregion
}
