/*
 * Places a button and a finish marker for the screen's aspect ratio at Start, then tweens the
 * button between the two places. Each layout method stores the button's starting position in
 * m_Start, and ToStart returns to it. ToFinish plays its sound only on the first call, because the
 * shown code never clears isAudioPlaying.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class ConfigurationTintamarresque : MonoBehaviour {

	public GameObject m_Button;
	public GameObject m_Finish;
	public SkeletonAnimation m_animation;

	Vector2 m_Start;

	bool isAudioPlaying;

	void Start () {
		isAudioPlaying = false;
		ConfigurateWorld();
	}

	void ConfigurateWorld(){
		float width = Display.main.renderingWidth;
		float height = Display.main.renderingHeight;
		// The ratios are tested in order 4:3 (1.333), 16:9 (1.778), 16:10 (1.6) and 5:3 (1.667),
		// each within 0.01. For example, 2048x1536 gives 1.333 and takes the 4:3 layout. Anything
		// unmatched, such as 2340x1080 (2.17), falls back to 16:9.
		float cocfBacgraund = 1f * width / height;

		float cocf4x3Height = 1536;
		float cocf4x3Width = 2048;

		float cocf16x10Height = 10;
		float cocf16x10Width = 16;

		float cocf16x9Height = 9;
		float cocf16x9Width = 16;

		float cocf5x3Height = 1536;
		float cocf5x3Width = 2560;

		if (Mathf.Abs (cocfBacgraund - cocf4x3Width / cocf4x3Height) < 0.01f) {
			ConfiguretionFor4x3 ();
		} else if (Mathf.Abs (cocfBacgraund - cocf16x9Width / cocf16x9Height) < 0.01f) {
			ConfiguretionFor16x9 ();
		} else if (Mathf.Abs (cocfBacgraund - cocf16x10Width / cocf16x10Height) < 0.01f) {
			ConfiguretionFor16x10 ();
		} else if (Mathf.Abs (cocfBacgraund - cocf5x3Width / cocf5x3Height) < 0.01f) {
			ConfiguretionFor5x3 ();
		} else {
			ConfiguretionFor16x9 ();
		}
	}

	void ConfiguretionFor5x3(){
		m_Button.transform.localPosition = new Vector3 (-708, -1050, 0);
		// The start is recorded here so that ToStart can tween the button back to it.
		m_Start = m_Button.transform.localPosition;
		m_Finish.transform.localPosition = new Vector3 (-708, -680, 0);
	}

	void ConfiguretionFor4x3(){
		m_Button.transform.localPosition = new Vector3 (-708, -1190, 0);
		m_Start = m_Button.transform.localPosition;
		m_Finish.transform.localPosition = new Vector3 (-708, -800, 0);
	}

	void ConfiguretionFor16x9(){
		m_Button.transform.localPosition = new Vector3 (-708, -1010, 0);
		m_Start = m_Button.transform.localPosition;
		m_Finish.transform.localPosition = new Vector3 (-708, -635, 0);
	}

	void ConfiguretionFor16x10(){
		m_Button.transform.localPosition = new Vector3 (-708, -1070, 0);
		m_Start = m_Button.transform.localPosition;
		m_Finish.transform.localPosition = new Vector3 (-708, -700, 0);
	}

	public void ToStart(){
		m_Button.transform.DOLocalMove (m_Start, 0.3f);
		m_animation.state.SetAnimation (0, "Tap", false);
		// Idle is queued after Tap with a 0.2 s delay, so the character returns to looping idle.
		m_animation.state.AddAnimation (0, "Idle", true, 0.2f);
	}

	public void ToFinish(){
		// The target is read from the marker at call time, so moving the marker later changes
		// where the button goes.
		m_Button.transform.DOLocalMove (m_Finish.transform.localPosition, 0.3f);
		if (!isAudioPlaying) {
			AudioController.PlaySound ("hp-100");
			isAudioPlaying = true;
		}
	}
}
