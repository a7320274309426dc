/*
 * Positions the scene for the screen's aspect ratio. The rendering width divided by height is
 * matched against 4:3, 16:9, 16:10 and 5:3 within 0.01. The matching layout shifts the game
 * objects and the targets together along x and places the character. A ratio that matches none of
 * them leaves the positions as authored.
 */
using DG.Tweening;
using UnityEngine;
using FenveFen;

public class ConfigurationLombard : MonoBehaviour {

	public GameObject m_GameObjects;
	public GameObject m_Targets;
	public GameObject m_Evdavio;

	// Use this for initialization
	void Start () {
		ConfigurateWorld ();
	}

	void ConfigurateWorld()
	{
		// Multiplying by 1.0F forces float division: 1920×1080 gives 1.778 and selects 16:9, while
		// 2560×1600 gives 1.6 and selects 16:10.
		float screenRatioFloat = 1.0F * Display.main.renderingWidth / Display.main.renderingHeight;
		
		// 4:3
		if (Mathf.Abs(screenRatioFloat - 4.0F / 3.0F) < 0.01F)
		{	
			ConfiguretionFor4x3();
		}
		// 16:9
		else if(Mathf.Abs(screenRatioFloat -16.0F / 9.0F) < 0.01F)
		{	
			ConfiguretionFor16x9();
		}
		// 16:10
		else if(Mathf.Abs(screenRatioFloat-16.0F / 10.0F) < 0.01F)
		{	
			ConfiguretionFor16x10();
		}
		// 5:3
		else if(Mathf.Abs(screenRatioFloat -5.0F / 3.0F) < 0.01F)
		{	
			ConfiguretionFor5x3();
		}
	}

	void ConfiguretionFor5x3()
	{
		// Game objects and targets always get the same x, so the targets stay lined up with their
		// objects; only the game objects keep z -10.
		m_GameObjects.transform.localPosition = new Vector3 (-0.39f,0f,-10f);
		m_Targets.transform.localPosition = new Vector3 (-0.39f, 0f, 0f);
		
		m_Evdavio.transform.localPosition = new Vector3 (-9.42f,-4.25f,0f);
	}

	void ConfiguretionFor4x3()
	{
		m_GameObjects.transform.localPosition = new Vector3 (1.24f,0f,-10f);
		m_Targets.transform.localPosition = new Vector3 (1.24f, 0f, 0f);
		
		m_Evdavio.transform.localPosition = new Vector3 (-7.79f,-4.25f,0f);
	}
	
	void ConfiguretionFor16x9()
	{
		m_GameObjects.transform.localPosition = new Vector3 (-0.99f,0f,-10f);
		m_Targets.transform.localPosition = new Vector3 (-0.99f, 0f, 0f);
		
		m_Evdavio.transform.localPosition = new Vector3 (-10.02f,-4.25f,0f);
	}

	void ConfiguretionFor16x10()
	{
		m_GameObjects.transform.localPosition = new Vector3 (0f,0f,-10f);
		m_Targets.transform.localPosition = new Vector3 (0f, 0f, 0f);

		m_Evdavio.transform.localPosition = new Vector3 (-9.03f,-4.25f,0f);
	}
}
