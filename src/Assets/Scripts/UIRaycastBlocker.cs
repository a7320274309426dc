using UnityEngine;
using UnityEngine.EventSystems;

public class UIRaycastBlocker : MonoBehaviour, IEventSystemHandler, IDragHandler, IPointerDownHandler
{
    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
