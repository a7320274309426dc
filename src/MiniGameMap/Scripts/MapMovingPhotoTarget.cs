/*
 * A photo target that, on every spawn, returns to its starting local position and tweens toward an
 * offset whose side follows MiniGameMap's current direction. Outside random-X mode, it is
 * deactivated once the move ends and it has left the screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using DG.Tweening;

public class MapMovingPhotoTarget : MapPhotoTarget {

    [SerializeField]
    Vector3 m_MovingPosition;
    [SerializeField]
    float m_MovingDuration;

    [SerializeField]
    bool m_RandomX;

    Vector3 m_DefaultPosition;

    private void Awake()
    {
        // The position is captured once, before any Init, so every respawn restarts from the same
        // place rather than from wherever the last tween ended.
        m_DefaultPosition = transform.localPosition;
    }

    public override void Init()
    {
        base.Init();

        transform.localPosition = m_DefaultPosition;

        if (gameObject.name != "Fish")
        {
            // A positive map direction forces a positive x target and mirrors the sprite with
            // scale -1. Otherwise x is made negative and the scale is reset. An object named Fish
            // keeps its authored target and scale.
            if (MiniGameMap.instance.m_Direction > 0)
            {
                m_MovingPosition.x = Mathf.Abs(m_MovingPosition.x);
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                m_MovingPosition.x = -Mathf.Abs(m_MovingPosition.x);
                transform.localScale = Vector3.one;
            }
        }

        if (m_RandomX)
        {
            // The integer Random.Range excludes its upper bound, so the x offset is -1, 0 or 1
            // unit. This branch attaches no completion callback, so Destroy is never started from
            // here.
            transform.DOLocalMove(m_MovingPosition + Vector3.right * Random.Range(-1, 2), m_MovingDuration);
        }
        else
        {
            transform.DOLocalMove(m_MovingPosition, m_MovingDuration).OnComplete(() => {
                StartCoroutine(Destroy());
            });
        }
    }

    IEnumerator Destroy()
    {
        // Waits 5 s, then polls every 0.05 s until x is more than one unit past the left or right
        // screen edge, and only then deactivates.
        yield return new WaitForSeconds(5);

        while(PNGetScreen.left - 1 < transform.position.x && PNGetScreen.right + 1 > transform.position.x)
        {
            yield return new WaitForSeconds(0.05f);
        }

        gameObject.SetActive(false);
    }
}
