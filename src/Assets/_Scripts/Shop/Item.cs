/*
 * A shop item's inspector data plus its purchase progress. The number of steps bought is kept in
 * PlayerPrefs under a key built from the ID and is saved on every purchase.
 */
using System;
using UnityEngine;

[Serializable]
public class Item
{
    #region Inspector
    [SerializeField]
    private int m_ID;
    [SerializeField]
    private string m_Name;
    [SerializeField] // Ключ локализации названия
    private string m_Alias;
    [SerializeField]
    private Sprite m_Sprite;
    [SerializeField]
    private int m_Price;
    [SerializeField] // Звуки описания предмета
    private string[] m_Sounds;
    [SerializeField] // Кол-во ступеней покупки, 0 - покупается один раз
    private int m_MaxState;
    #endregion

    #region Envelope
    public int id { get { return m_ID; } }

    public string name
    {
        get { return m_Name; }
        set { m_Name = value; }
    }

    public string alias { get { return m_Alias; } }

    public Sprite sprite { get { return m_Sprite; } }

    public int price { get { return m_Price; } }

    public string[] sounds { get { return m_Sounds; } }

    public int maxState { get { return m_MaxState; } }

    /// <summary>
    /// Кол-во купленных ступеней
    /// </summary>
    public int state { get { return PlayerPrefs.GetInt(stateKey); } }

    public bool isMaxState
    {
        get
        {
            // Example: with m_MaxState 3, steps 0 to 3 can be bought and the item is full at 3.
            // With m_MaxState 0 it is full after one purchase.
            if (m_MaxState > 0)
                return state >= m_MaxState;

            return state > 0;
        }
    }

    public bool hasItem { get { return state > 0; } }

    /// <summary>
    /// Items with the same m_ID share this key, and therefore share state; when no key exists yet,
    /// PlayerPrefs.GetInt returns 0, so nothing has been bought.
    /// </summary>
    private string stateKey { get { return "Item_" + m_ID; } }
    #endregion

    #region Methods
    /// <summary>
    /// Покупка следующей ступени предмета
    /// </summary>
    /// <returns>true, если ступень куплена</returns>
    public bool OpenItem()
    {
        if (isMaxState)
            return false;

        // Save writes the new step to disk at once instead of waiting for the application to quit.
        PlayerPrefs.SetInt(stateKey, state + 1);
        PlayerPrefs.Save();
        return true;
    }

    public static bool IsItemExist(int id)
    {
        return Player.instance.itemsDB[id].hasItem;
    }
    #endregion
}
