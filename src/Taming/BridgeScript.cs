/*
 * Loops the bridge through four animations on completion: CloseBridge, then 4 s later
 * ClosedBridge, 3 s later OpenBridge, 4 s later OpenedBridge, then 3 s later CloseBridge again;
 * any other animation name is ignored.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class BridgeScript : MonoBehaviour
{
    private SkeletonAnimation m_animation;
    private float timer1 = 4;
    private float timer2 = 3;

    void Start()
    {
        m_animation = gameObject.GetComponent<SkeletonAnimation>();
        m_animation.state.Complete += OnEnd;
    }

    /// <summary>
    /// OnEnable runs before Start on first activation, while m_animation is still null, so Start
    /// makes the first subscription and this re-subscribes after a disable.
    /// </summary>
    private void OnEnable()
    {
        if (m_animation != null)
        {
            m_animation.state.Complete += OnEnd;
        }
    }

    private void OnDisable()
    {
        m_animation.state.Complete -= OnEnd;
    }

    /// <summary>
    /// Each delay is counted from the end of the previous animation, not from its start.
    /// </summary>
    private void OnEnd(Spine.TrackEntry trackEntry)
    {
        if (trackEntry.animation.name == "CloseBridge")
        {
            StartCoroutine(PlayAnimation("ClosedBridge", timer1));
        }
        else if (trackEntry.animation.name == "ClosedBridge")
        {
            StartCoroutine(PlayAnimation("OpenBridge", timer2));
        }
        else if (trackEntry.animation.name == "OpenBridge")
        {
            StartCoroutine(PlayAnimation("OpenedBridge", timer1));
        }
        else if (trackEntry.animation.name == "OpenedBridge")
        {
            StartCoroutine(PlayAnimation("CloseBridge", timer2));
        } 
    }

    private IEnumerator PlayAnimation(string animation, float timer)
    {
        yield return new WaitForSeconds(timer);
        m_animation.state.SetAnimation(0, animation, false);
    }

}
