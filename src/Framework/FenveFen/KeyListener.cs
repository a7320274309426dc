using UnityEngine;

/// <summary>
/// Tells the keys the game reacts to when they are pressed. Kept alive across scenes.
/// </summary>
public class KeyListener : MonoBehaviour
{
    #region Types
    public delegate void KeyCallback(KeyCode key);
    #endregion

    #region Globals
    private static readonly KeyCode[] m_Keys = { KeyCode.Escape };

    public static event KeyCallback OnKeyPressed;
    #endregion

    #region Monobehaviour
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        for (int i = 0; i < m_Keys.Length; i++)
        {
            if (Input.GetKeyDown(m_Keys[i]) && OnKeyPressed != null)
            {
                OnKeyPressed(m_Keys[i]);
            }
        }
    }
    #endregion
}
