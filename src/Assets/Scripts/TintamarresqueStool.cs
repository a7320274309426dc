/*
 * A seat for one character slot, recording whether it is taken and which character's animation
 * sits on it. Init caches three child positions, and GetPosition picks the stand or stool-stand
 * one by pose.
 */
using Spine.Unity;
using UnityEngine;

public class TintamarresqueStool : MonoBehaviour
{

    #region Serialized Fields

    [SerializeField]
    private bool                m_IsBusy;           // is stool busy with character
    /// <summary>
    /// Set by the game each round and read for the face skin of this slot.
    /// </summary>
    private SkeletonAnimation m_CurrentCharacter;    // characters on stool
    [SerializeField]
    private Vector3             m_JumpPosition;     // jumpPos position
    [SerializeField]
    private Vector3             m_StandPosition;    // stand pos
    [SerializeField]
    private Vector3             m_StoolStandPosition;       // stoolstand pos
    #endregion

    #region Public Variables
    public bool isBusy
    {
        get
        {
            return m_IsBusy;
        }
        set
        {
            m_IsBusy = value;
        }
    }
    public SkeletonAnimation currentCharacter
    {

        get
        {
            return m_CurrentCharacter;
        }
        set
        {
            m_CurrentCharacter = value;
        }
    }
    public Vector3 jumpPosition
    {
        get
        {
            return m_JumpPosition;
        }
    }
    public Vector3 standPosition
    {
        get
        {
            return m_StandPosition;
        }
    }
    public Vector3 stoolStandPosition
    {
        get
        {
            return m_StoolStandPosition;
        }
    }
    #endregion
    #region Public Methods
    [ContextMenu("Init Positions")]
    public void Init()
    {
        // Requires at least three children, in order jump, stand, stool-stand; world positions are
        // copied at call time and do not follow later moves.
        m_JumpPosition = transform.GetChild(0).transform.position;
        m_StandPosition = transform.GetChild(1).transform.position;
        m_StoolStandPosition = transform.GetChild(2).transform.position;
    }
    public Vector3 GetPosition(TintamarresqueState state)
    {
        // Stool uses the stool-stand point; Simple and any other state use the stand point.
        switch (state)
        {
            case TintamarresqueState.Simple:
                return m_StandPosition;
            case TintamarresqueState.Stool:
                return m_StoolStandPosition;
            default:
                return m_StandPosition;
        }
    }
    #endregion
}
