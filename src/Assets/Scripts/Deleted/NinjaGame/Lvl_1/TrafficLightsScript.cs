/*
 * Drives a Spine skeleton through a repeating light cycle: GreenLightPrepare, GreenLight,
 * RedLightPrepare, RedLight, then back to GreenLightPrepare. The inspector number picks where the
 * cycle starts: 1 starts at GreenLight, 2 at RedLightPrepare and 3 at RedLight. Any other value
 * sets no animation, so the cycle only starts if the skeleton already plays one of the four
 * states.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class TrafficLightsScript : MonoBehaviour
{
    public int number;
    bool m_tap;
    SkeletonAnimation m_animation;
    float lastTap = 0;
    float timer = 1;

    private void Awake()
    {
        m_animation = gameObject.GetComponent<SkeletonAnimation>();
    }
    private void Start()
    {
        if(number == 1)
        {
            m_animation.state.SetAnimation(0, "GreenLight", false);
        }
        else if(number == 2)
        {
            m_animation.state.SetAnimation(0, "RedLightPrepare", false);
        }
        else if (number == 3)
        {
            m_animation.state.SetAnimation(0, "RedLight", false);
        }

        // Every state is non-looping, so each Complete event fires once per state; OnEnd then
        // replaces it with the next state, which keeps the cycle going.
        m_animation.state.Complete += OnEnd;
    }

    private void OnEnd(TrackEntry trackEntry)
    {
        if (trackEntry.animation.name == "GreenLightPrepare")
        {
            m_animation.state.SetAnimation(0, "GreenLight", false);
        }
        else if (trackEntry.animation.name == "GreenLight")
        {
            m_animation.state.SetAnimation(0, "RedLightPrepare", false);
        }
        else if (trackEntry.animation.name == "RedLightPrepare")
        {
            m_animation.state.SetAnimation(0, "RedLight", false);
        }
        else if (trackEntry.animation.name == "RedLight")
        {
            m_animation.state.SetAnimation(0, "GreenLightPrepare", false);
        }
    }
}
