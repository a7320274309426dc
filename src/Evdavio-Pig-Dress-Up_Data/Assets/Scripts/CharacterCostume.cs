/*
 * Serializable costume record holding an id, a name, a flag for showing the body and the wardrobe
 * items it is made of, which can be looked up by item type.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterCostume {
	#region Inspector
	[SerializeField] int m_ConstumeID;
	[SerializeField] string m_Name;
	[SerializeField] bool m_ShowBody;
	[SerializeField] WardrobeItem[] m_Items;
	#endregion
	#region Envelope
	public int costumeID {get{return m_ConstumeID;}}
	public string name {get{return m_Name;}}
	public bool showBody {get{return m_ShowBody;}}
	public WardrobeItem[] items {
		get {
			return m_Items;
		} set {
			m_Items = value;
		}
	}
	#endregion
	#region Constructor
	public CharacterCostume() { }
	/// <summary>
	/// Copies the field values, but the items array is shared by reference, so replacing an element
	/// through either costume shows in both.
	/// </summary>
	public CharacterCostume(CharacterCostume costume) {
		m_ConstumeID = costume.m_ConstumeID;
		m_Name = costume.m_Name;
		m_ShowBody = costume.m_ShowBody;
		m_Items = costume.m_Items;
	}
	#endregion
	#region Methods
	/// <summary>
	/// Returns the first item of the given type, or WardrobeItem's default when none matches;
	/// Array.Find throws if m_Items is null.
	/// </summary>
	public WardrobeItem GetItem(WardrobeItemType itemType) {
		return Array.Find(m_Items, x => x.itemType == itemType);
	}
	#endregion
}
