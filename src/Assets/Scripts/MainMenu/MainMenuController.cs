/*
 * Drives the main menu: on load it sets the tutorial pref, starts music and plays two voice clips
 * back to back. A UI call to PlayMode starts the character's photo animation, and that animation's
 * MakeShot event flashes the screen, plays a shutter sound and, 1.25 s later, sets a buffer flag
 * and switches to m_NextScene.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using FenveFen;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    [SerializeField]
    private Image m_Flashlight;

    [SerializeField]
    private SkeletonAnimation m_CharacterAnimation;

	[SerializeField]
	private Scenes m_NextScene;


    private void Awake()
    {
        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.Save();
    }

    private void Start()
    {
        m_CharacterAnimation.state.Event += OnEvent;
        Player.instance.previousLevel = -1;

        AudioController.PlayMusic("GameBackground");

        AudioController.PlaySound("hp-1");
        // The second clip waits for the first clip's length so they play back to back; false makes
        // this delay follow Time.timeScale.
        DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-1", true).length,
            () => {

                AudioController.PlaySound("hp-2"); }, false);
    }

    private void OnEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name == "MakeShot")
        {
            Flashlight();
            AudioController.PlaySound("CameraShutter");

            // true makes this delay ignore Time.timeScale, so the scene switch still happens while
            // time is paused.
            DOVirtual.DelayedCall(1.25f,
                () =>
                {
					BufferManager.SetVar(BufferManager.Vars.CabinetFromMenu, true);
					SceneLoader.Instance.SwitchToScene(m_NextScene, SceneLoader.TransitionMethod.Default);
                }, true
            );
        }
    }

	public void LoadMoneyStore()
	{
		SceneLoader.Instance.SwitchToScene(Scenes.CoinShop, SceneLoader.TransitionMethod.Default);
	}

    public void PlayMode(bool easyMode)
    {
        GameSettings.EnableEasyMode(easyMode);

        m_CharacterAnimation.state.SetAnimation(0, "TakeFoto", false);
        m_CharacterAnimation.state.AddAnimation(0, "Idle", true, 0f);
    }

    public void Flashlight()
    {
        m_Flashlight.color = Color.white;
        m_Flashlight.DOColor(new Color(1, 1, 1, 0), 0.6f);
    }
}
