/*
 * Base class for photographable map characters. Init shows the character, restarts its lifetime,
 * fires the spawn event, picks a random skin and idle and re-enables the collider. Update hides it
 * when its lifetime runs out. A click goes through MiniGameMap's pause flag and DoCapture, then
 * runs Capture: it pays a full reward on screen or a half reward while overlapping a MapBorders
 * trigger, zooms the camera, runs the OnCapture hook, plays the end animation, and then either
 * idles or hides. Trigger callbacks keep m_IsOutOfScreen current and hide the target when it
 * leaves a border.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using FenveFen;
using Spine.Unity;

public class MapPhotoTarget : MonoBehaviour {

    [SerializeField]
    protected int m_FullReward;
    [SerializeField]
    protected int m_HalfReward;
    [SerializeField]
    int m_LifeTime;

    [SerializeField]
    protected SkeletonAnimation m_SkeletonAnimation;
    [SerializeField]
    string[] m_AnimationStates;
    [SerializeField]
    protected string[] m_AnimationIdle;
    [SerializeField]
    protected string m_EndAnimation;

    /// <summary>
    /// True while the target overlaps a MapBorders trigger. Capture reads it to choose the half
    /// reward.
    /// </summary>
    protected bool m_IsOutOfScreen;
    float m_Timer;

    bool m_IsInited;
    /// <summary>
    /// The collider that most recently entered this target's trigger. OnTriggerExit2D compares
    /// against it.
    /// </summary>
    protected Collider2D m_TempCollider;

    [SerializeField]
    bool m_StayIdle;
    BoxCollider2D m_BoxCollider;

    protected bool m_IsCaptured;

    [SerializeField]
    bool m_StayAlive;

    [SerializeField]
    Transform m_ToLeftPosition;
    [SerializeField]
    Transform m_ToRightPosition;

    [SerializeField]
    UnityEvent m_ClickEvent;

    [SerializeField]
    UnityEvent m_SpawnEvent;

    bool isPosition;

    public virtual void Start()
    {
        // Start runs only after the object is first active, so on the very first Init
        // m_BoxCollider is still null and the collider is not re-enabled.
        m_BoxCollider = GetComponent<BoxCollider2D>();
    }

    protected void InitTimer()
    {
        m_Timer = Time.time;
    }

    public virtual void Init()
    {
        m_IsCaptured = false;
        gameObject.SetActive(true);
        InitTimer();

        // The UnityEvent field is always created by serialization in the inspector, so this check
        // normally passes and the listeners run.
        if(m_SpawnEvent != null)
        {
            m_SpawnEvent.Invoke();
        }

        if(m_SkeletonAnimation != null)
        {
            InitAnimation();
        }

        if(m_BoxCollider != null)
        {
            m_BoxCollider.enabled = true;
        }
    }

    public void ToLeft()
    {
        if(m_ToLeftPosition != null)
        {
            gameObject.transform.position = m_ToLeftPosition.transform.position;
        }
    }

    public void ToRight()
    {
        if(m_ToRightPosition != null)
        {
            gameObject.transform.position = m_ToRightPosition.transform.position;
        }
    }

    public virtual void InitAnimation()
    {
        if (m_AnimationStates.Length > 0)
        {
            m_SkeletonAnimation.skeleton.SetSkin(m_AnimationStates[Random.Range(0, m_AnimationStates.Length)]);
        }

        if (m_AnimationIdle.Length > 0)
        {
            // A single entry gives the same result as the random pick; the branch just skips the
            // call to Random.
            if (m_AnimationIdle.Length == 1)
            {
                m_SkeletonAnimation.state.SetAnimation(0, m_AnimationIdle[0], true);
            }
            else
            {
                m_SkeletonAnimation.state.SetAnimation(0, m_AnimationIdle[Random.Range(0, m_AnimationIdle.Length)], true);
            }
        }
    }

    public virtual void Update()
    {
        // Example: with m_LifeTime 10 and Init at t = 3, the target expires from t = 13. In the
        // MiniGameMapCastle scene it then stays until its x is more than one unit beyond a screen
        // edge, checked every frame.
        if(Time.time >= m_Timer + m_LifeTime)
        {
            if(SceneManager.GetActiveScene().name == "MiniGameMapCastle")
            {
                if (PNGetScreen.left > (transform.position.x + 1f) || PNGetScreen.right < (transform.position.x - 1f))
                {
                    DisableObject();
                }
            }
            else
            {
                DisableObject();
            }
        }
    }

    protected virtual void DisableObject()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnMouseDown()
    {
        // Short-circuit evaluation means DoCapture is only consulted when the map is not paused.
        // The pause flag blocks other clicks until Capture clears it.
        if (!MiniGameMap.instance.isPause && MiniGameMap.instance.DoCapture())
        {
            StartCoroutine(Capture());
            MiniGameMap.instance.isPause = true;
        }
    }

    public IEnumerator Capture(bool isLink = false)
    {
        int m_CoinsAmount = 0;
        bool successCapture = false;

        // Both branches apply the same rules. On screen: full reward, success. Off screen: half
        // reward, with success only when half equals full, so full 10 and half 5 off screen gives
        // 5 coins and no success. Already captured: 0 coins, no success.
        if (isLink)
        {
            if(!m_IsCaptured)
            {
                if (m_IsOutOfScreen)
                {
                    if(m_HalfReward == m_FullReward)
                    {
                        successCapture = true;
                    }

                    if (m_HalfReward != 0)
                    {
                        m_CoinsAmount = m_HalfReward;
                    }
                }
                else
                {
                    successCapture = true;

                    if (m_FullReward != 0)
                    {
                        m_CoinsAmount = m_FullReward;
                    }
                }

                // The flag is only cleared by Init, so repeated captures of the same spawn pay
                // nothing.
                m_IsCaptured = true;
            }
            else
            {
                m_CoinsAmount = 0;
            }
        }
        else
        {
            if (!m_IsCaptured)
            {
                if (m_IsOutOfScreen)
                {
                    if (m_HalfReward == m_FullReward)
                    {
                        successCapture = true;
                    }

                    if (m_HalfReward != 0)
                    {
                        m_CoinsAmount = m_HalfReward;
                    }
                }
                else
                {
                    successCapture = true;

                    if (m_FullReward != 0)
                    {
                        m_CoinsAmount = m_FullReward;
                    }
                }

                m_IsCaptured = true;
            }
            else
            {
                m_CoinsAmount = 0;
            }
        }

        MiniGameMap.instance.ZoomCamera(transform, m_CoinsAmount, successCapture);

        // The pause is released after this fixed 0.5 s, before the end animation plays, so other
        // targets can be clicked while it runs.
        yield return new WaitForSeconds(0.5f);

        OnCapture();

        MiniGameMap.instance.isPause = false;

        if(m_ClickEvent != null)
        {
            m_ClickEvent.Invoke();
        }

        if(m_SkeletonAnimation != null && !string.IsNullOrEmpty(m_EndAnimation))
        {
            m_SkeletonAnimation.state.SetAnimation(0, m_EndAnimation, false);
            // Waits the end animation's full length plus 0.2 s before choosing between idling and
            // hiding.
            yield return new WaitForSeconds(m_SkeletonAnimation.state.GetCurrent(0).animation.duration);

            yield return new WaitForSeconds(0.2f);
        }

        if(m_StayIdle)
        {
            // With m_StayIdle the target stays visible and loops a random idle. This needs
            // m_SkeletonAnimation whenever m_AnimationIdle has entries.
            if (m_AnimationIdle.Length > 0)
            {
                string state;

                if (m_AnimationIdle.Length == 1)
                {
                    state = m_AnimationIdle[0];
                    m_SkeletonAnimation.state.SetAnimation(0, state, true);
                }
                else
                {
                    state = m_AnimationIdle[Random.Range(0, m_AnimationIdle.Length)];
                    m_SkeletonAnimation.state.SetAnimation(0, state, true);
                }
            }
        }
        else
        {
            DisableObject();
        }
    }

    /// <summary>
    /// Hook for subclasses. It runs half a second into Capture, just before the pause is released.
    /// </summary>
    public virtual void OnCapture()
    {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Any collider entering is recorded, not only borders, so an exit is judged against the
        // latest entry.
        m_TempCollider = other;

        if (other.CompareTag("MapBorders"))
        {
            m_IsOutOfScreen = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("MapBorders"))
        {
            if(!m_StayAlive)
            {
                // Leaving the border it most recently entered keeps the target alive. Leaving a
                // different border, for example after another collider entered, hides it unless
                // m_StayAlive is set.
                if (m_TempCollider != other)
                {
                    DisableObject();
                }
            }

            m_IsOutOfScreen = false;
        }
    }
}
