using UnityEngine;

/// <summary>
/// Tells the keys the game reacts to when they are pressed. Kept alive across scenes;
/// made on the first subscription when no scene holds one.
/// </summary>
public class KeyListener : MonoBehaviour
{
    #region Types
    public delegate void KeyCallback(KeyCode key);
    #endregion

    #region Globals
    private static readonly KeyCode[] m_Keys = { KeyCode.Escape };

    private static KeyListener m_Instance;
    private static KeyCallback m_OnKeyPressed;
    #endregion

    #region Events
    public static event KeyCallback OnKeyPressed
    {
        add
        {
            if (m_Instance == null)
            {
                m_Instance = new GameObject("KeyListener").AddComponent<KeyListener>();
            }
            m_OnKeyPressed += value;
        }
        remove
        {
            m_OnKeyPressed -= value;
        }
    }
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
    }

    void Update()
    {
        for (int i = 0; i < m_Keys.Length; i++)
        {
            if (Input.GetKeyDown(m_Keys[i]) && m_OnKeyPressed != null)
            {
                m_OnKeyPressed(m_Keys[i]);
            }
        }
    }
    #endregion
}
