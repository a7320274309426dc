/*
 * A serializable clothing entry set in the Inspector. Its id, slot type and sprite are read-only;
 * only costumeId can be reassigned by code.
 */
using System;
using UnityEngine;

[Serializable]
public class WardrobeItem
{
    #region Inspector
    [SerializeField]
    private int m_ID;
    [SerializeField]
    private WardrobeItemType m_ItemType;
    [SerializeField]
    private int m_CostumeId;
    [SerializeField]
    private Sprite m_Image;
    #endregion

    #region Envelope
    public int id { get { return m_ID; } }

    public WardrobeItemType itemType { get { return m_ItemType; } }

    public int costumeId
    {
        get { return m_CostumeId; }
        set { m_CostumeId = value; }
    }

    public Sprite image { get { return m_Image; } }
    #endregion
}

public enum WardrobeItemType
{
    Hat = 0,
    Chest = 1,
    Boots = 2,
    Hand = 3,
    /// <summary>
    /// Head shares the value 0 with Hat, so both names denote the same slot and compare equal.
    /// </summary>
    Head = Hat
}
