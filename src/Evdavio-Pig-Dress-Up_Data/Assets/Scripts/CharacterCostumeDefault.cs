/*
 * Read-only pairing of a skin name with a costume, both set only through Unity serialization.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterCostumeDefault {
	#region Inspector
	[SerializeField] string m_SkinName;
	[SerializeField] CharacterCostume m_Costume;
	#endregion
	#region Envelope
	public string skinName {get{return m_SkinName;}}
	public CharacterCostume costume {get{return m_Costume;}}
	#endregion
}
