/*
 * Button handler that switches to m_TargetScene. When m_SoundName is set, it plays that sound
 * first and delays the switch by the length of the clip LanguageAudio returns for that name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using FenveFen;

public class GoToSceneExtended : MonoBehaviour {

    [SerializeField]
    Scenes m_TargetScene;

    [SerializeField]
    private string m_SoundName;

    public void OnClick()
    {
        if (!string.IsNullOrEmpty(m_SoundName))
        {
            AudioController.PlaySound(m_SoundName);

            DOVirtual.DelayedCall(LanguageAudio.GetSoundByName(m_SoundName).length, ()=> { SceneLoader.Instance.SwitchToScene(m_TargetScene); });
        }
        else
        {
            SceneLoader.Instance.SwitchToScene(m_TargetScene);
        }
    }
}
