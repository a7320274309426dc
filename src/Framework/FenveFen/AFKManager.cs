using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the scene's idle action each time the player has been idle for IDLE_SPAN seconds
/// (game time). Kept alive across scenes; made on first use of instance when no scene holds one.
/// </summary>
public class AFKManager : MonoBehaviour
{
    #region Globals
    private const float IDLE_SPAN = 15f;

    private static AFKManager m_Instance;

    public static AFKManager instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameObject("AFKManager").AddComponent<AFKManager>();
            }
            return m_Instance;
        }
    }

    private Action m_Action;
    private float m_IdleTime;

    // True from Init until the next Update: the action was set by the scene loading now.
    private bool m_IsActionNew;
    #endregion

    #region Monobehaviour
    void Awake()
    {
        if (m_Instance != null && m_Instance != this)
        {
            Destroy(this);
            return;
        }
        m_Instance = this;
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDestroy()
    {
        if (m_Instance == this)
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
    }

    void Update()
    {
        m_IsActionNew = false;
        if (m_Action == null)
        {
            return;
        }

        m_IdleTime += Time.deltaTime;
        if (m_IdleTime >= IDLE_SPAN)
        {
            m_IdleTime = 0f;
            m_Action();
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Sets the idle action of the current scene and restarts the idle time.
    /// </summary>
    public void Init(Action action)
    {
        m_Action = action;
        m_IsActionNew = true;
        m_IdleTime = 0f;
    }

    /// <summary>
    /// The player did something: restarts the idle time.
    /// </summary>
    public void InitAFKTimer()
    {
        m_IdleTime = 0f;
    }
    #endregion

    #region Events
    /// <summary>
    /// Forgets the action of the scene left (one set by the new scene's Awake or Start stays).
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (!m_IsActionNew)
        {
            m_Action = null;
        }
        m_IdleTime = 0f;
    }
    #endregion
}
