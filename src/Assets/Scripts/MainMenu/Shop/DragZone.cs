using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Класс, описывающий зону, которая получает дрэги с потомков и передает их в ScrollRect, в случае, если на него наложены потомки
/// </summary>
public class DragZone : MonoBehaviour, IDragHandler, IBeginDragHandler,IEndDragHandler, IScrollHandler
{
    // UnityEngine.UI.ScrollRect, куда будут трансфирированы евенты
    [SerializeField]
    private ScrollRect m_TargetScrollRect;

    private bool dragged = false;

    /// <summary>
    /// Метод, вызываемый при начале дрэга (из UnityEngine.EventSystems.IBeginDragHandler)
    /// </summary>
    /// <param name="eventData">Данные об евенте</param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // ScrollRect measures the drag from the state set up in OnBeginDrag, so this has to reach
        // it before any OnDrag.
        m_TargetScrollRect.OnBeginDrag(eventData);
        dragged = true;
    }

    /// <summary>
    /// Метод, вызываемый при дрэге (из UnityEngine.EventSystems.IDragHandler)
    /// </summary>
    /// <param name="eventData">Данные об евенте</param>
    public void OnDrag(PointerEventData eventData)
    {
        m_TargetScrollRect.OnDrag(eventData);
    }

    /// <summary>
    /// Метод, вызываемый при окончании дрэга
    /// </summary>
    /// <param name="eventData">Данные об евенте</param>      
    public void OnEndDrag(PointerEventData eventData)
    {
        // Forwarding the end lets the ScrollRect finish the drag and apply its own inertia or
        // elastic return.
        m_TargetScrollRect.OnEndDrag(eventData);
    }

    /// <summary>
    /// Метод, вызываемый при скрооле (из UnityEngine.EventSystems.IScrollHandler)
    /// </summary>
    /// <param name="eventData">Данные об евенте</param>
    public void OnScroll(PointerEventData eventData)
    {
        // Forwards wheel scrolling as well, so the list scrolls while the pointer is over this
        // zone.
        m_TargetScrollRect.OnScroll(eventData);
    }
}
