using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's music and sounds (clips from LanguageAudio). Music and sounds play on
/// sources of one kept-alive GameObject made on first use; streams play on the caller's own
/// AudioSource. Sounds and streams play only while sounds are enabled, music while music is
/// enabled; the length of a row of sounds is returned either way.
/// </summary>
public static class AudioController
{
    #region Types
    /// <summary>
    /// Runs the coroutines that play clips one after another.
    /// </summary>
    private class CoroutineRunner : MonoBehaviour
    {
    }
    #endregion

    #region Globals
    private static CoroutineRunner m_Runner;
    private static AudioSource m_MusicSource;
    private static readonly List<AudioSource> m_SoundSources = new List<AudioSource>();

    // Bumped by StopSound: sound sequences started before stop.
    private static int m_SoundsVersion;

    // The sources PlayStream played on, and for each the number of its latest stream:
    // a sequence stops once a newer stream or a stop took its source.
    private static readonly List<AudioSource> m_Streams = new List<AudioSource>();
    private static readonly Dictionary<AudioSource, int> m_StreamVersions = new Dictionary<AudioSource, int>();
    // Stream numbers go on rising across ReleaseStreams, so that a sequence released is never taken for a newer one.
    private static int m_LastStreamVersion;
    #endregion

    #region Sounds
    public static void PlaySound(string name)
    {
        if (!string.IsNullOrEmpty(name) && GameSettings.IsSoundsEnabled())
        {
            PlayOnFreeSource(LanguageAudio.GetSoundByName(name));
        }
    }

    /// <summary>
    /// Plays the sounds one after another, delay seconds apart; returns the total length.
    /// </summary>
    public static float PlaySound(string[] names, float delay = 0)
    {
        AudioClip[] clips = GetClips(names);
        Init();
        int version = m_SoundsVersion;
        m_Runner.StartCoroutine(PlayInTurn(clips, delay, () => version == m_SoundsVersion, PlayOnFreeSource));
        return GetLength(clips, delay);
    }

    /// <summary>
    /// Stops the sounds (not the music nor the streams).
    /// </summary>
    public static void StopSound()
    {
        m_SoundsVersion++;
        for (int i = 0; i < m_SoundSources.Count; i++)
        {
            m_SoundSources[i].Stop();
        }
    }

    private static void PlayOnFreeSource(AudioClip clip)
    {
        Init();
        AudioSource source = null;
        for (int i = 0; i < m_SoundSources.Count; i++)
        {
            if (!m_SoundSources[i].isPlaying)
            {
                source = m_SoundSources[i];
                break;
            }
        }
        if (source == null)
        {
            source = m_Runner.gameObject.AddComponent<AudioSource>();
            m_SoundSources.Add(source);
        }
        Play(source, clip, false);
    }
    #endregion

    #region Music
    /// <summary>
    /// Plays the music looped (unless it is playing already).
    /// </summary>
    public static void PlayMusic(string name)
    {
        if (string.IsNullOrEmpty(name) || !GameSettings.IsMusicEnabled())
        {
            return;
        }

        Init();
        AudioClip clip = LanguageAudio.GetSoundByName(name);
        if (m_MusicSource.isPlaying && m_MusicSource.clip == clip)
        {
            return;
        }
        Play(m_MusicSource, clip, true);
    }
    #endregion

    #region Streams
    public static void PlayStream(AudioSource source, string name, bool loop = false)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        PlayStream(source, LanguageAudio.GetSoundByName(name), loop);
    }

    public static void PlayStream(AudioSource source, AudioClip clip, bool loop = false)
    {
        NextStream(source);
        if (GameSettings.IsSoundsEnabled())
        {
            Play(source, clip, loop);
        }
    }

    /// <summary>
    /// Plays the clips on the source one after another, delay seconds apart.
    /// </summary>
    public static void PlayStream(AudioSource source, string[] names, float delay = 0, bool loop = false)
    {
        AudioClip[] clips = GetClips(names);
        int version = NextStream(source);
        Init();
        m_Runner.StartCoroutine(PlayInTurn(clips, delay, () => IsCurrentStream(source, version), clip => Play(source, clip, false)));
    }

    public static void StopStream(AudioSource source)
    {
        NextStream(source);
        source.Stop();
    }

    /// <summary>
    /// Stops all the streams started by PlayStream.
    /// </summary>
    public static void ReleaseStreams()
    {
        for (int i = 0; i < m_Streams.Count; i++)
        {
            // A source of a scene left behind is gone already.
            if (m_Streams[i] != null)
            {
                m_Streams[i].Stop();
            }
        }
        m_Streams.Clear();
        m_StreamVersions.Clear();
    }

    /// <summary>
    /// Takes the source for a new stream (stopping a sequence running on it); returns the stream's number.
    /// </summary>
    private static int NextStream(AudioSource source)
    {
        int version = ++m_LastStreamVersion;
        m_StreamVersions[source] = version;
        if (!m_Streams.Contains(source))
        {
            m_Streams.Add(source);
        }
        return version;
    }

    private static bool IsCurrentStream(AudioSource source, int version)
    {
        int current;
        return source != null && m_StreamVersions.TryGetValue(source, out current) && current == version;
    }
    #endregion

    #region Helpers
    private static void Init()
    {
        if (m_Runner != null)
        {
            return;
        }

        GameObject root = new GameObject("AudioController");
        Object.DontDestroyOnLoad(root);
        m_Runner = root.AddComponent<CoroutineRunner>();
        m_MusicSource = root.AddComponent<AudioSource>();
        m_MusicSource.loop = true;
        m_SoundSources.Clear();
    }

    private static void Play(AudioSource source, AudioClip clip, bool loop)
    {
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }

    /// <summary>
    /// Plays the clips one after another while the row is current (each when sounds are enabled),
    /// waiting each clip's length and the delay.
    /// </summary>
    private static IEnumerator PlayInTurn(AudioClip[] clips, float delay, System.Func<bool> isCurrent, System.Action<AudioClip> play)
    {
        for (int i = 0; i < clips.Length; i++)
        {
            if (!isCurrent())
            {
                yield break;
            }
            if (clips[i] != null && GameSettings.IsSoundsEnabled())
            {
                play(clips[i]);
            }
            yield return m_Runner.StartCoroutine(WaitForClip(clips[i], delay));
        }
    }

    /// <summary>
    /// The clips of the names; an empty name gives no clip.
    /// </summary>
    private static AudioClip[] GetClips(string[] names)
    {
        AudioClip[] clips = new AudioClip[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            if (!string.IsNullOrEmpty(names[i]))
            {
                clips[i] = LanguageAudio.GetSoundByName(names[i]);
            }
        }
        return clips;
    }

    private static float GetLength(AudioClip[] clips, float delay)
    {
        float length = 0f;
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i] != null)
            {
                length += clips[i].length;
            }
        }
        if (clips.Length > 1)
        {
            length += delay * (clips.Length - 1);
        }
        return length;
    }

    /// <summary>
    /// Waits the clip's length and the delay in real seconds (audio does not follow Time.timeScale);
    /// at least one frame.
    /// </summary>
    private static IEnumerator WaitForClip(AudioClip clip, float delay)
    {
        float end = Time.realtimeSinceStartup + delay + (clip != null ? clip.length : 0f);
        do
        {
            yield return null;
        }
        while (Time.realtimeSinceStartup < end);
    }
    #endregion
}
