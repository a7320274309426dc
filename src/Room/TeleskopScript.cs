/*
 * Plays the telescope's one-shot Tap animation when this object is clicked, ignoring clicks within
 * three seconds of the last accepted one.
 */
using Spine.Unity;
using UnityEngine;

public class TeleskopScript : MonoBehaviour
{

    public GameObject teleskop;
    private bool m_tap;
    private SkeletonAnimation m_animation;
    private float lastTap;
    private float timer = 3f;
    
    void Awake()
    {
        m_animation = teleskop.GetComponent<SkeletonAnimation>();
        m_tap = true;
        // Starting at float.MinValue makes the first click pass the three-second check.
        lastTap = float.MinValue;
    }

    void OnMouseDown()
    {
        if ((Time.time - lastTap) > timer)
        {
            m_animation.state.SetAnimation(0, "Tap", false);
            lastTap = Time.time;
        }
    }
}
