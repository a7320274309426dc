using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's audio clips: voice lines ("hp-N") from Resources/Sounds/[language code]/,
/// the other sounds and music from Resources/Sounds/Common/.
/// </summary>
public static class LanguageAudio
{
    #region Globals
    private const string SOUNDS_FOLDER = "Sounds/";
    private const string COMMON_FOLDER = "Common";
    private const string VOICE_PREFIX = "hp-";

    // resource path -> clip
    private static readonly Dictionary<string, AudioClip> m_Clips = new Dictionary<string, AudioClip>();
    #endregion

    #region Methods
    /// <summary>
    /// The clip named so (a voice line in the current language); clips are cached,
    /// reload reads the clip again instead of the cached one.
    /// </summary>
    public static AudioClip GetSoundByName(string name, bool reload = false)
    {
        string folder = name.StartsWith(VOICE_PREFIX) ? Languages.languages[Languages.GetLanguage()] : COMMON_FOLDER;
        string path = SOUNDS_FOLDER + folder + "/" + name;

        AudioClip clip;
        if (reload || !m_Clips.TryGetValue(path, out clip))
        {
            clip = Resources.Load<AudioClip>(path);
            m_Clips[path] = clip;
        }
        return clip;
    }

    /// <summary>
    /// One of the names, picked with UnityEngine.Random.
    /// </summary>
    public static string RandomSound(params string[] names)
    {
        return names[Random.Range(0, names.Length)];
    }
    #endregion
}
