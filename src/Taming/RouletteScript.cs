/*
 * Loops an Idle animation and plays Rotating when clicked, at most once per 11 seconds, showing
 * m_AnimationGO from the Rotating "Start" event until Rotating completes.
 */
using Spine.Unity;
using UnityEngine;

public class RouletteScript : MonoBehaviour
{
    private bool m_tap;
    private SkeletonAnimation m_animation;
    private float lastTap;
    private float timer = 11f;
    public GameObject m_AnimationGO;


    void Awake()
    {
        m_animation = gameObject.GetComponent<SkeletonAnimation>();
        m_animation.state.SetAnimation(0, "Idle", true);
        m_tap = true;
        lastTap = float.MinValue;
    }
    
    void Start()
    {
        // Subscribed in Start, after Awake has created the animation reference and set Idle.
        m_animation.state.Event += OnEvent;
        m_animation.state.Complete += OnEnd;
    }

    /// <summary>
    /// lastTap starts at float.MinValue, so the first click always passes the 11-second check.
    /// </summary>
    void OnMouseDown()
    {
        if ((Time.time - lastTap) > timer)
        {
            m_animation.state.SetAnimation(0, "Rotating", false);
            lastTap = Time.time;
        }
    }

    private void OnEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        if (trackEntry.animation.name == "Rotating")
        {
            if (e.data.name == "Start")
            {
                m_AnimationGO.SetActive(true);
            }
        }
    }

    private void OnEnd(Spine.TrackEntry trackEntry)
    {
        if (trackEntry.animation.name == "Rotating")
        {
            m_AnimationGO.SetActive(false);
        }
    }
    
}
