/*
 * A group target whose click captures all of its linked targets together. Init restarts its own
 * timer and initializes each linked target instead of itself. The group's own reward goes through
 * MiniGameMap.AddCoins directly, once per spawn.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class MapPhotoTargetLink : MapPhotoTarget {

    [SerializeField]
    MapPhotoTarget[] m_LinkTargets;

    /// <summary>
    /// Unlike the base Init, this fires no spawn event, sets no own animation and re-enables no
    /// collider.
    /// </summary>
    public override void Init()
    {
        m_IsCaptured = false;
        gameObject.SetActive(true);
        InitTimer();

        for(int i = 0; i < m_LinkTargets.Length; i++)
        {
            m_LinkTargets[i].Init();
        }
    }

    public override void InitAnimation()
    {
        for (int i = 0; i < m_LinkTargets.Length; i++)
        {
            m_LinkTargets[i].InitAnimation();
        }
    }

    public override void OnMouseDown()
    {
        if (!MiniGameMap.instance.isPause && MiniGameMap.instance.DoCapture())
        {
            if (m_IsOutOfScreen)
            {
                // The group reward follows the group's own border overlap, half or full, and is
                // skipped once the group has been captured.
                if (m_HalfReward != 0 && !m_IsCaptured)
                {
                    MiniGameMap.instance.AddCoins(m_HalfReward);
                }
            }
            else
            {
                if (m_FullReward != 0 && !m_IsCaptured)
                {
                    MiniGameMap.instance.AddCoins(m_FullReward);
                }
            }

            MiniGameMap.instance.isPause = true;

            // Each linked target starts its own Capture coroutine. The first click passes true,
            // and clicks after the group is captured pass false. Each link still applies its own
            // captured state.
            for (int i = 0; i < m_LinkTargets.Length; i++)
            {
                if(!m_IsCaptured)
                {
                    StartCoroutine(m_LinkTargets[i].Capture(true));
                }
                else
                {
                    StartCoroutine(m_LinkTargets[i].Capture(false));
                }
            }

            m_IsCaptured = true;
        }
    }
}
