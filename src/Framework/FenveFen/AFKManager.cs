using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the scene's idle action each time the player has been idle for IDLE_SPAN seconds
/// (game time). Kept alive across scenes.
/// </summary>
public class AFKManager : MonoBehaviour
{
    #region Globals
    private const float IDLE_SPAN = 15f;

    public static AFKManager instance;

    private Action m_Action;
    private float m_IdleTime;
    #endregion

    #region Monobehaviour
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneUnloaded += OnSceneUnloaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneUnloaded -= OnSceneUnloaded;
    }

    void Update()
    {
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
    /// The action belongs to the scene that set it: forgotten when that scene goes.
    /// </summary>
    void OnSceneUnloaded(Scene scene)
    {
        m_Action = null;
        m_IdleTime = 0f;
    }
    #endregion
}
