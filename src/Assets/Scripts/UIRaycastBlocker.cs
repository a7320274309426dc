/*
 * Empty drag and press handlers make those events stop here instead of reaching parents.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIRaycastBlocker : MonoBehaviour, IDragHandler, IPointerDownHandler
{
    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
