/*
 * Invokes the serialized event only when the pointer is released where it was pressed, so drags do
 * not fire it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class ShopItemDescriptionButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// Is static, so it is shared by every instance of this button.
	/// </summary>
	private static Vector2 m_TouchPosition;

	[SerializeField]
	private UnityEvent m_Event;

	public void OnPointerDown(PointerEventData eventData)
	{
		m_TouchPosition = eventData.pressPosition;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(m_TouchPosition == eventData.position)
		{
			if(m_Event != null)
			{
				m_Event.Invoke();
			}
		}
	}
}
