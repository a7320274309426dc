/*
 * Shows one camera and reacts, by its CameraType, when it is opened. Broken and HalfBroken only
 * give feedback, and HalfBroken also shows a two-second effect. New pays 50 coins and refreshes
 * MiniGameClearing's coin display. It then records the timer, counts one more character and
 * switches to m_NextScene after two chained voice clips.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using FenveFen;

public class CameraObject : MonoBehaviour {
	#region Inspector
	public enum CameraType {Broken = 0, HalfBroken = 1, New = 2}

	[SerializeField] CameraType m_CameraType;
	[SerializeField] Scenes m_NextScene = Scenes.Map;
	[SerializeField] GameObject m_FX;
	[SerializeField] Sprite m_BrokenSprite;
	[SerializeField] Sprite m_NewSprite;
	[SerializeField] SpriteRenderer m_ObjectRenderer;
	#endregion
	#region Methods
	public void Init(CameraType cameraType) {
		m_CameraType = cameraType;

		if(cameraType == CameraType.Broken) {
			m_ObjectRenderer.sprite = m_BrokenSprite;
		}else if(cameraType == CameraType.HalfBroken || cameraType == CameraType.New) {
			m_ObjectRenderer.sprite = m_NewSprite;
		}
	}

	public void closeFX()
	{
		m_FX.SetActive (false);
	}

	public void Open() {
		AudioController.PlaySound("clear");
		
		if(m_CameraType == CameraType.HalfBroken) {
			AudioController.PlaySound(new string[] {"electric-ware", "hp-66"}, 0f);
			m_FX.SetActive(true);
			// Invoke finds closeFX by its name, so renaming that method stops the effect from
			// being hidden.
			Invoke("closeFX",2F); 
		}else if(m_CameraType == CameraType.New) {
			AudioController.PlaySound ("hp-97");
			// Each delay equals the clip length, so the coins arrive when hp-97 ends and the scene
			// changes 0.5 s after hp-98 ends.
			DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-97", true).length, () => {
				Player.instance.AddCoins(50);
				MiniGameClearing.instance.InitCoins();

				AudioController.PlaySound ("hp-98");
				DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-98", true).length + 0.5f, () => {
					Player.instance.timeForClearing = MiniGameClearing.instance.timer;
					MiniGameClearing.instance.m_currentNumberOfCharacter++;
					MiniGameClearing.instance.chekMode();
					SceneLoader.Instance.SwitchToScene(m_NextScene);
				});
			});
		}else {
			AudioController.PlaySound ("hp-65");
		}
	}
	#endregion
}
