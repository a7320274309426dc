/*
 * Broadcasts through static events: OnCanvasLocked(true) when this object is enabled,
 * OnCanvasLocked(false) when it is disabled, and OnClick whenever Action runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class CanvasBlocker : MonoBehaviour
{

    public delegate void Callback(bool locked);
    public static event Callback OnCanvasLocked;

    public delegate void ActionCallback();
    public static event ActionCallback OnClick;

    void OnEnable()
    {
        // The null check avoids a NullReferenceException when nobody is subscribed.
        if(OnCanvasLocked != null)
            OnCanvasLocked(true);
    }

    void OnDisable()
    {
        if (OnCanvasLocked != null)
            OnCanvasLocked(false);
    }



    /// <summary>
    /// The BaseEventData parameter lets Action be bound to an EventTrigger entry.
    /// </summary>
    public void Action(BaseEventData e)
    {
        if(OnClick != null)
            OnClick();
    }
}
