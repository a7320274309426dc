/*
 * Runs the walk-through part of this mini game as one of five stages. Start picks a stage, then
 * stage 0 walks the character to the start point while stages 1–4 slide m_GameObjects from one
 * fixed x stop to the next. Coroutines poll the positions until they arrive, then load the cabinet
 * wardrobe scene, except that stage 4 first walks the character to the finish point. With no time
 * left on Player.timeForClearing, the stage is laid out without motion and EndGame plays the
 * ending, resets the stored round and calls RateMe.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using FenveFen;
using Spine.Unity;

public class MiniGameLombard : MiniGame
{
	public static MiniGameLombard instance;

	/// <summary>
	/// Stage number; it picks the branch in ChekRound, ChekMoveGame and the value EndGame passes
	/// on.
	/// </summary>
	private int m_CurrentRound;
	private string m_clearing = "Clearing";

	[SerializeField][Header("Child")] private Transform m_start;
	[SerializeField] Transform m_finish;
	[SerializeField] GameObject m_evdavioGO;
	[SerializeField] private GameObject m_GameObjects;
	[SerializeField] SkeletonAnimation anima;
	[SerializeField] GameObject timerGO;

	private Vector2 currentTarget;
	/// <summary>
	/// World x stops in order: each stage moves from the previous stop to the next, and stage 4
	/// ends at fourthMoveX.
	/// </summary>
	private float firstMoveX = -4.3F;
	private float secondMoveX = -13.5F;
	private float thierdMoveX = -18.8F;
	private float fourthMoveX = -21.2F;

	void Start ()
	{
		instance = this;
		timerGO.SetActive (false);
		m_CurrentRound = Player.instance.currentRoundClearing;
		// The timer is reset before ChekRound, which tests timeForClearing > 0 to choose between
		// playing and ending.
		Player.instance.timeForClearing = m_TimerDuration;

		// The round read from Player is replaced by a random stage; the int overload of
		// Random.Range excludes 5, so stages 0–4 are chosen.
		m_CurrentRound = Random.Range (0, 5);
	
		ChekRound ();
		
	}

	void ChekRound()
	{
		// Stage 0 plays even when no time is left.
		if (Player.instance.timeForClearing > 0|| m_CurrentRound == 0) 
		{
			if(m_CurrentRound == 0)
			{
				FenveFen.Utils.SetSpineAnimation(anima,"Walk");
				moveToStart ();
			}
			else if(m_CurrentRound == 1)
			{
				currentTarget = new Vector2(firstMoveX, 0);
				m_evdavioGO.transform.position = m_start.position;
				movingGame(2f, firstMoveX);
				FenveFen.Utils.SetSpineAnimation(anima,"Walk");
			}
			else if(m_CurrentRound == 2)
			{
				m_evdavioGO.transform.position = m_start.position;
				// Assigning a Vector2 also sets z to 0. For example, stage 2 snaps the world to x
				// -4.3 and tweens it to -13.5 over 4 s.
				m_GameObjects.transform.position = new Vector2(firstMoveX, 0);
				currentTarget = new Vector2(secondMoveX, 0);
				movingGame(4f, secondMoveX);
				FenveFen.Utils.SetSpineAnimation(anima,"Walk");
			}
			else if(m_CurrentRound == 3)
			{
				m_evdavioGO.transform.position = m_start.position;
				m_GameObjects.transform.position = new Vector2(secondMoveX, 0);
				currentTarget = new Vector2(thierdMoveX, 0);
				movingGame(2f, thierdMoveX);
				FenveFen.Utils.SetSpineAnimation(anima,"Walk");
			}
			else if(m_CurrentRound == 4)
			{
				m_evdavioGO.transform.position = m_start.position;
				m_GameObjects.transform.position = new Vector2(thierdMoveX, 0);
				currentTarget = new Vector2(fourthMoveX, 0);
				movingGame(1f, fourthMoveX);
				FenveFen.Utils.SetSpineAnimation(anima,"Walk");
			}
			else
			{	
				m_evdavioGO.transform.position = m_finish.position;
				m_GameObjects.transform.position = new Vector2(fourthMoveX, 0);
				
				StartCoroutine(Star(4, true));
				FenveFen.Utils.SetSpineAnimation(anima,"Idle1");
			}
		}
		else 
		{
			// Out of time: the same layout the playing branch would show is set without motion
			// while EndGame runs.
			StartCoroutine(EndGame());
			if(m_CurrentRound == 1)
			{
				m_evdavioGO.transform.position = m_start.position;
			}
			else if(m_CurrentRound == 2)
			{
				m_evdavioGO.transform.position = m_start.position;
				m_GameObjects.transform.position = new Vector2(firstMoveX, 0);
			}
			else if(m_CurrentRound == 3)
			{
				m_evdavioGO.transform.position = m_start.position;
				m_GameObjects.transform.position = new Vector2(secondMoveX, 0);
			}
			else if(m_CurrentRound == 4)
			{
				m_evdavioGO.transform.position = m_start.position;
				m_GameObjects.transform.position = new Vector2(thierdMoveX, 0);
			}
			else
			{	
				m_evdavioGO.transform.position = m_finish.position;
				m_GameObjects.transform.position = new Vector2(fourthMoveX, 0);
			}
		}
	}


	/// <summary>
	/// Shows the first length stars as active; length must not exceed the size of m_StarsGO.
	/// </summary>
	void OpenStar(int length)
	{
		for (int i = 0; i < length; i++)
		{
			m_StarsGO [i].transform.FindChild ("active").gameObject.SetActive (true);
			m_StarsGO [i].transform.FindChild ("background").gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Starts the x tween together with the coroutine that waits for it to arrive.
	/// </summary>
	void movingGame(float time, float end)
	{
		m_GameObjects.transform.DOMoveX (end, time);
		StartCoroutine (ChekMoveGame());
	}

	protected override IEnumerator EndGame()
	{
		AudioController.PlaySound ("hp-99");
		yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-99", true).length + 0.75f);
		if(!PlayerPrefs.HasKey("Tutorial")) {
			PlayerPrefs.SetInt("TutorialState", 2);
			PlayerPrefs.Save();
		}

		// chekMode sees the stage reduced by one, and the stored round on Player is cleared
		// afterwards.
		m_CurrentRound--;
		chekMode();
		Player.instance.currentRoundClearing = 0;

		RateMe();
	}

	IEnumerator ChekMoveGame()
	{
		// The target has y 0, so both loops end only if m_GameObjects sits at world y 0. The stage
		// 4 loop uses a looser 0.2 distance, so the character starts walking before the slide
		// fully stops.
		if (m_CurrentRound != 4) 
		{
		
			while (Vector2.Distance (m_GameObjects.transform.position, currentTarget) > 0.004f) 
			{
				yield return new WaitForSeconds (0.05f);
			}
		
			FenveFen.Utils.SetSpineAnimation(anima,"Idle1");
			yield return new WaitForSeconds (0.5f);
		
			PlayCabinetWardrobe ();
		} else 
		{
		
			while (Vector2.Distance (m_GameObjects.transform.position, currentTarget) > 0.2f) 
			{
				yield return new WaitForSeconds (0.05f);
			}
			moveToFinish();
		}

	}

	void moveToStart()
	{
		m_evdavioGO.transform.DOMove (m_start.position, 4f);
		// The timer is refilled for stage 0 here as well as in Start.
		Player.instance.timeForClearing = m_TimerDuration;
		StartCoroutine (ChekMoveEvdavio (m_start.position));
	}

	void moveToFinish()
	{
        Debug.Log("Finish");
		// Together with the increment in PlayCabinetWardrobe, finishing stage 4 raises
		// currentRoundClearing by two.
		Player.instance.currentRoundClearing ++;

		m_evdavioGO.transform.DOMove (m_finish.position, 2.5f);
		StartCoroutine (ChekMoveEvdavio (m_finish.position));
	}

	IEnumerator ChekMoveEvdavio(Vector2 position)
	{
		
		// Vector2.Distance drops z, so only the x–y position must come within 0.0004, checked
		// every 0.1 s.
		while (Vector2.Distance (m_evdavioGO.transform.position, position) > 0.0004f) 
		{
			yield return new WaitForSeconds (0.1f);
		}
	
		FenveFen.Utils.SetSpineAnimation(anima,"Idle1");
		yield return new WaitForSeconds (0.5f);

		PlayCabinetWardrobe ();
	}

	void PlayCabinetWardrobe()
	{
		Player.instance.currentRoundClearing ++;

		// Saved under the key Clearing right before the scene switch.
		PlayerPrefs.SetInt (m_clearing, Player.instance.currentRoundClearing);
		SceneLoader.Instance.SwitchToScene (Scenes.MiniGameCabinetWardrobe);
	}

	protected override void CalculateStars(string sceneName, int previousLevel)
	{
		// numberalValue is fixed at 1, so the stored count for sceneName only goes from 0 to 1
		// here. On a first call, for example, the key is created with 0, numberStarsInLevel
		// becomes 0, and then 1 is stored.
		int numberPassedCicles = 0;
		int numberalValue = 1;
		if(PlayerPrefs.HasKey(sceneName))
		{
			numberPassedCicles = PlayerPrefs.GetInt(sceneName);
		}
		else 
		{	
			PlayerPrefs.SetInt(sceneName, 0);
			numberPassedCicles = 0;
		}
		// Read before the update below, so Player gets the earlier count.
		Player.instance.numberStarsInLevel = PlayerPrefs.GetInt(sceneName);
		Player.instance.previousLevel = previousLevel;
		
		if(numberalValue > numberPassedCicles)
		{
			switch (numberalValue) 
			{
			case 0:
				PlayerPrefs.SetInt(sceneName, 0);
				break;
			case 1:
				PlayerPrefs.SetInt(sceneName, 1);
				break;
			case 2:
				PlayerPrefs.SetInt(sceneName, 2);
				break;
			case 3:
				PlayerPrefs.SetInt(sceneName, 3);
				break;
			case 4:
				PlayerPrefs.SetInt(sceneName, 4);
				break;
			case 5:
				PlayerPrefs.SetInt(sceneName, 5);
				break;
			}
		}
		Debug.Log(m_CurrentRound + "   " + numberalValue);
		PlayerPrefs.Save();
	}
}
