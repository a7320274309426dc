/*
 * Serializable data for one picture: its sprite, plus one state object per stool slot giving the
 * pose, the face position and a mirror flag. The game compares entries through GetAllStates and
 * IsEquals, matching slot by slot.
 */
using System;
using UnityEngine;

[Serializable]
public class TintamarresqueObject
{
    #region Serialized Fields

    [SerializeField]
    private Sprite              m_Sprite;       // Sprite for tintamarresque
    [SerializeField]
    private TintamarresqueStateObject[]   m_States;       // States of character on stools

    #endregion

    #region Public Variables

    public TintamarresqueObject()
    {
        // Three slots, their elements null as constructed.
        m_States = new TintamarresqueStateObject[3];
    }

    public TintamarresqueObject(Sprite sprite, TintamarresqueStateObject[] states)
    {
        m_Sprite = sprite;
        m_States = states;
    }

    public TintamarresqueObject(TintamarresqueObject tintamarresqueObject)
    {
        m_Sprite = tintamarresqueObject.sprite;
        // Shares the source's array rather than copying it, so edits to one entry's states show in
        // the other.
        m_States = tintamarresqueObject.states;
    }
    public Sprite sprite
    {
        get
        {
            return m_Sprite;
        }
        set
        {
            m_Sprite = value;
        }
    }
    public TintamarresqueStateObject[] states
    {
        get
        {
            return m_States;
        }
        set
        {
            m_States = value;
        }
    }
    public TintamarresqueState[] GetAllStates
    {
        get
        {
            // Always length 3: fewer stored states leave trailing default values, and more than 3
            // throws IndexOutOfRangeException.
            TintamarresqueState[] _states = new TintamarresqueState[3];
            for (int i = 0; i < m_States.Length; i++)
            {
                _states[i] = m_States[i].state;
            }
            return _states;
        }
    }

    /// <summary>
    /// False for null or a length mismatch; otherwise true only if each slot's state is equal in
    /// order.
    /// </summary>
    public bool IsEquals(TintamarresqueState[] states)
    {
        if (states == null)
            return false;

        if (states.Length != m_States.Length)
            return false;

        for (int i = 0; i < m_States.Length; i++)
        {
            if (m_States[i].state != states[i])
                return false;
        }
        return true;
    }
    #endregion
}
[Serializable]
public class TintamarresqueStateObject
{
    #region Serialized Fields

    [SerializeField]
    TintamarresqueState m_State;
    [SerializeField]
    Vector3             m_Size;
    [SerializeField]
    bool                m_Flip;

    #endregion

    #region Public Variables

    public TintamarresqueStateObject()
    {

    }


    public TintamarresqueState state
    {
        get
        {
            return m_State;
        }
        set
        {
            m_State = value;
        }
    }
    public Vector3 size
    {
        get
        {
            return m_Size;
        }
        set
        {
            m_Size = value;
        }
    }
    public bool flip
    {
        get
        {
            return m_Flip;
        }
        set
        {
            m_Flip = value;
        }
    }
    #endregion
}
