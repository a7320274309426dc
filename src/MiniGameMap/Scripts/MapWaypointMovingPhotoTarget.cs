/*
 * A photo target that follows a waypoint path on every spawn, then loops one or more end idle
 * animations. When captured it pauses the path. If m_MoveCapture is set, the path resumes whenever
 * one of its idle animations starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine;
using Spine.Unity;

public class MapWaypointMovingPhotoTarget : MapPhotoTarget {
    [SerializeField]
    Vector3[] m_Waypoints;
    [SerializeField]
    string[] m_EndIdleAnimation;

    Vector3 m_DefaultPosition;
    [SerializeField]
    float m_Speed;
    Tween m_Tween;
    [SerializeField]
    bool m_MoveCapture;

    [SerializeField]
    Ease m_MovingEase = Ease.OutSine;

    private void Awake()
    {
        m_DefaultPosition = transform.localPosition;

        // Initialize builds the animation state so the Start event can be subscribed in Awake.
        m_SkeletonAnimation.Initialize(false);
        m_SkeletonAnimation.state.Start += State_Start;
    }

    private void State_Start(TrackEntry trackEntry)
    {
        // Any idle animation starting while the tween is alive resumes it. This is how movement
        // continues after OnCapture queues an idle.
        if (m_MoveCapture && m_Tween != null && m_Tween.IsActive())
        {
            for (int i = 0; i < m_AnimationIdle.Length; i++)
            {
                if (trackEntry.animation.name == m_AnimationIdle[i])
                {
                    m_Tween.Play();
                }
            }
        }
    }

    public override void InitAnimation()
    {
        base.InitAnimation();

        transform.localPosition = m_DefaultPosition;

        if (gameObject.name == "SuperHeroFly")
        {
            m_SkeletonAnimation.state.SetAnimation(0, "SuperheroFly", true);
        }

        // Killing the previous tween keeps a respawn from running two paths on the same transform.
        if (m_Tween != null)
        {
            m_Tween.Kill();
        }

        // DOLocalPath's second argument is a duration, so a larger m_Speed makes the path take
        // longer.
        m_Tween = transform.DOLocalPath(m_Waypoints, m_Speed, PathType.Linear, PathMode.Sidescroller2D, 10).SetEase(m_MovingEase).OnComplete(() => {

            // Only the object named Crow is hidden after its path; it is first allowed to leave
            // the screen.
            if(gameObject.name == "Crow")
            {
                StartCoroutine(Destroy());
            }

            // Requires at least one end idle entry. Each later entry is queued with delay 0, so it
            // starts after one full cycle of the entry before it.
            m_SkeletonAnimation.state.SetAnimation(0, m_EndIdleAnimation[0], true);

            if(m_EndIdleAnimation.Length > 1)
            {
                for (int i = 1; i < m_EndIdleAnimation.Length; i++)
                {
                    m_SkeletonAnimation.state.AddAnimation(0, m_EndIdleAnimation[i], true, 0);
                }
            }
        });
    }

    public override void OnCapture()
    {
        // A finished or killed tween is skipped, so only a path that is actually moving gets
        // paused.
        if(m_Tween.IsActive())
        {
            if (m_Tween.IsPlaying())
            {
                m_Tween.Pause();
            }
        }

        if(m_MoveCapture)
        {
            // The random idle is queued after the current entry. When it starts, State_Start
            // resumes the path.
            m_SkeletonAnimation.state.AddAnimation(0, m_AnimationIdle[Random.Range(0, m_AnimationIdle.Length)], true, 0);
        }
    }

    protected override void DisableObject()
    {
        base.DisableObject();
    }

    IEnumerator Destroy()
    {
        // Waits 5 s, then polls every 0.05 s until x is more than one unit past a screen edge, and
        // only then deactivates.
        yield return new WaitForSeconds(5);

        while (PNGetScreen.left - 1 < transform.position.x && PNGetScreen.right + 1 > transform.position.x)
        {
            yield return new WaitForSeconds(0.05f);
        }

        gameObject.SetActive(false);
    }
}
