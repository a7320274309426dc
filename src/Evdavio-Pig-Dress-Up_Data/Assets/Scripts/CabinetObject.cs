/*
 * A cabinet object that switches its highlight on or off and opens its scene through SceneLoader.
 */
using FenveFen;
using UnityEngine;

/// <summary>
/// A room object in the cabinet that opens its scene
/// </summary>
public class CabinetObject : MonoBehaviour
{
	#region Inspector
	[SerializeField] protected string m_Sound;
	[SerializeField] protected Scenes m_Scene;
	[SerializeField] protected GameObject m_Highlight;
	#endregion

	#region Envelope
	/// <summary>
	/// This flag is separate from the highlight: SelectObject and UnselectObject leave it
	/// unchanged.
	/// </summary>
	private bool m_IsSelected;
	public bool is_selected {
		get { return m_IsSelected; }
		set { m_IsSelected = value; }
	}
	#endregion

	#region Methods
	public void SelectObject() {
		m_Highlight.SetActive(true);
	}

	public void UnselectObject() {
		m_Highlight.SetActive(false);
	}

	public void LoadScene() {
		SceneLoader.Instance.SwitchToScene(m_Scene);
	}
	#endregion
}
