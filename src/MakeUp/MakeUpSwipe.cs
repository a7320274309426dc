using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A part's swipe zone on the mirror: a drag up changes the part to the next item, a drag down to the previous one.
/// </summary>
public class MakeUpSwipe : MonoBehaviour, IDragHandler, IEndDragHandler
{
    [SerializeField] private string m_Slot;

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        MiniGameMakeUp.instance.ChangeItem(m_Slot, eventData.position.y > eventData.pressPosition.y ? 1 : -1);
    }
}
