/*
 * Toggles a Spine skeleton between two idle poses on mouse clicks. Each accepted click plays a tap
 * animation and queues the other idle 0.6 s later. Clicks within one second of the last accepted
 * click are ignored.
 */
using UnityEngine;
using Spine.Unity;

public class TentScript : MonoBehaviour
{
    bool m_tap;
    SkeletonAnimation m_animation;
    float lastTap = 0;
    float timer = 1;

    private void Awake()
    {
        m_animation = gameObject.GetComponent<SkeletonAnimation>();
        m_animation.state.SetAnimation(0, "Idle", true);
        m_tap = true;
        lastTap = 0;
    }

    private void OnMouseDown()
    {
        // lastTap starts at 0, so the first click is accepted once the game has run for more than
        // a second.
        if(Time.time - lastTap > timer)
        {
            if (m_tap)
            {
                m_animation.state.SetAnimation(0, "Tap", false);
                m_animation.state.AddAnimation(0, "Idle2", true, 0.6f);
            }
            else
            {
                m_animation.state.SetAnimation(0, "Tap2", true);
                m_animation.state.AddAnimation(0, "Idle", true, 0.6f);
            }
            lastTap = Time.time;

            m_tap = !m_tap;
        }
    }
}
