/*
 * Places a button and its finish marker for the screen's aspect ratio, then tweens the button
 * between the two spots on request. `Start` runs the layout once. The chosen layout also records
 * the button's starting position, which `ToStart` tweens back to. `ToFinish` tweens the button to
 * the marker's position and plays a sound only on its first call, since the flag is never cleared.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class ConfigurationWardrobe : MonoBehaviour
{
    public GameObject m_Button;
    public GameObject m_Finish;
    public SkeletonAnimation m_animation;

    private Vector2 m_Start;
    private bool isAudioPlaying;

    private void Start()
    {
        ConfigurateWorld();
    }

    private void ConfigurateWorld()
    {
        // Multiplying by `1.0f` makes this a float division. For example, 1920×1080 gives about
        // 1.778, which matches 16:9, and 2048×1536 gives 1.333, which matches 4:3.
        float k = 1.0f * Display.main.renderingWidth / Display.main.renderingHeight;
        // A tolerance of 0.01 keeps the four ratios apart: 16:10 (1.6) and 5:3 (about 1.667)
        // differ by about 0.067.
        if (Mathf.Abs(k - (4.0f / 3.0f)) < 0.01f)
        {
            ConfiguretionFor4x3();
        }
        else if (Mathf.Abs(k - (16.0f / 9.0f)) < 0.01f)
        {
            ConfiguretionFor16x9();
        }
        else if (Mathf.Abs(k - (16.0f / 10.0f)) < 0.01f)
        {
            ConfiguretionFor16x10();
        }
        else if (Mathf.Abs(k - (5.0f / 3.0f)) < 0.01f)
        {
            ConfiguretionFor5x3();
        }
        else
        {
            // Any other ratio, such as 2:1, falls back to the 16:9 layout.
            ConfiguretionFor16x9();
        }
    }

    private void ConfiguretionFor5x3()
    {
        m_Button.transform.localPosition = new Vector3(715, -1050, 0);
        // Saved so `ToStart` can return the button here after `ToFinish` has moved it.
        m_Start = m_Button.transform.localPosition;

        m_Finish.transform.localPosition = new Vector3(715, -675, 0);
    }

    private void ConfiguretionFor4x3()
    {
        m_Button.transform.localPosition = new Vector3(715, -1190, 0);
        m_Start = m_Button.transform.localPosition;

        m_Finish.transform.localPosition = new Vector3(715, -800, 0);
    }

    private void ConfiguretionFor16x9()
    {
        m_Button.transform.localPosition = new Vector3(715, -1010, 0);
        m_Start = m_Button.transform.localPosition;

        m_Finish.transform.localPosition = new Vector3(715, -640, 0);
    }

    private void ConfiguretionFor16x10()
    {
        m_Button.transform.localPosition = new Vector3(715, -1070, 0);
        m_Start = m_Button.transform.localPosition;

        m_Finish.transform.localPosition = new Vector3(715, -690, 0);
    }

    public void ToStart()
    {
        m_Button.transform.DOLocalMove(m_Start, 0.3f);
        // Plays `Tap` once, then queues `Idle` to loop on the same track after a 0.2 delay.
        m_animation.AnimationState.SetAnimation(0, "Tap", false);
        m_animation.AnimationState.AddAnimation(0, "Idle", true, 0.2f);
    }

    public void ToFinish()
    {
        m_Button.transform.DOLocalMove(m_Finish.transform.localPosition, 0.3f);
        // Guards the sound so that repeated calls to this method do not play it again.
        if (!isAudioPlaying)
        {
            AudioController.PlaySound("hp-100");
            isAudioPlaying = true;
        }
    }
}
