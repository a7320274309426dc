/*
 * Runs a timed clearing round in which one randomly chosen camera object is set up as new, a
 * different one as half broken, and every other one as broken. Awake resets the character count
 * and the progress bar. Start loads the remaining time stored on the player, records the camera
 * objects' local positions, deals the first round and starts the game timer. Each later call to
 * GenerateObjects either deals another round or ends the game. It ends the game once the counter,
 * which InitCoins raises, reaches the maximum. When the game ends, the remaining time is written
 * back to the player and the map scene loads.
 */
using DG.Tweening;
using FenveFen;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiniGameClearing : MiniGame
{
    public static MiniGameClearing instance;
    [SerializeField]
    private Scenes m_NextScene = Scenes.MiniGameLombard;
    [SerializeField]
    private CameraObject[] m_CameraObjects;
    [SerializeField]
    private GameObject[] m_CameraGameObjects;
    [SerializeField]
    private Vector3[] m_CamerasPosition;
    [SerializeField]
    private Text m_CoinsAmount;
    [SerializeField]
    private string m_NameScene;
    [SerializeField]
    private int m_maxNumberOfCharacter;
    [SerializeField]
    public int m_currentNumberOfCharacter;
    public Camera guiCamera;

    private int m_NewCameraId;
    private int m_HalfBreakCameraId;

    private void Awake()
    {
        base.Awake();
        instance = this;
        // The coin label is filled from the player once, before any round is dealt.
        m_CoinsAmount.text = Player.instance.coins.ToString();
        m_currentNumberOfCharacter = 0;
        // The count was just set to zero, so the star bar's x scale starts at zero and keeps its y
        // and z scale.
        StarsInLevel.transform.localScale = new Vector3(maxXScale * m_currentNumberOfCharacter / m_maxNumberOfCharacter, StarsInLevel.transform.localScale.y, StarsInLevel.transform.localScale.z);
        Time.timeScale = 1;
    }

    /// <summary>
    /// The do-while needs at least two camera objects; with only one, no second index differs from
    /// m_NewCameraId and the loop never ends.
    /// </summary>
    private void Init()
    {
        m_NewCameraId = UnityEngine.Random.Range(0, m_CameraObjects.Length);
        do
        {
            m_HalfBreakCameraId = UnityEngine.Random.Range(0, m_CameraObjects.Length);
        } while (m_HalfBreakCameraId == m_NewCameraId);
        for (int i = 0; i < m_CameraObjects.Length; i++)
        {
            if (i == m_NewCameraId)
            {
                m_CameraObjects[i].Init(CameraObject.CameraType.New);                
            }
            else
                if (i == m_HalfBreakCameraId)
            {
                m_CameraObjects[i].Init(CameraObject.CameraType.HalfBroken);
            }
            else
            {
                m_CameraObjects[i].Init(CameraObject.CameraType.Broken);
            }
        }
    }

    private void Start()
    {
        // The timer resumes from the time that EndGame stored on the player, so time left over
        // carries into the next clearing game.
        timer = Player.instance.timeForClearing;
        InitTimer();
        for (int i = 0; i < m_CameraGameObjects.Length; i++)
        {
            // m_CamerasPosition must be at least as long as m_CameraGameObjects.
            m_CamerasPosition[i] = new Vector3(m_CameraGameObjects[i].transform.localPosition.x, m_CameraGameObjects[i].transform.localPosition.y, m_CameraGameObjects[i].transform.localPosition.z);
        }
        GenerateObjects();
        m_CountPills.text = Player.instance.pills.ToString();
        StartCoroutine(GameTimer());
    }

    public void InitCoins()
    {
        m_MoneyText.text = Player.instance.coins.ToString();
        m_currentNumberOfCharacter++;
    }

    /// <summary>
    /// This is called once from Start and may be called again for each new round; the end check
    /// comes first, so reaching the maximum never deals another round.
    /// </summary>
    public void GenerateObjects()
    {
        if (m_currentNumberOfCharacter >= m_maxNumberOfCharacter)
        {
            StartCoroutine(EndGame());
        }
        else
        {
            int[] numbers = new int[5];
            List<int> possibleNumbers = new List<int>();
            possibleNumbers.Add(1);
            possibleNumbers.Add(2);
            possibleNumbers.Add(3);
            possibleNumbers.Add(4);
            possibleNumbers.Add(5);
            // i is always one less than the list's length, so the picked index covers every
            // remaining entry.
            int i = 4;

            for (int j = 0; j < m_CameraGameObjects.Length; j++)
            {
                // Random.value lies in [0,1], so value*i-0.01 rounds to 0..i; with i=4, value 0.5
                // gives 1.99, which rounds to 2, and value 1 gives 3.99, which rounds to 4. The
                // numbers array holds five entries, so there can be at most five camera game
                // objects.
                int randomIndex = Mathf.RoundToInt(UnityEngine.Random.value * i - 0.01f);
                numbers[j] = possibleNumbers[randomIndex];
                possibleNumbers.RemoveAt(randomIndex);
                i--;
            }
            Init();
        }
    }

    protected override IEnumerator EndGame()
    {
        // This wait uses scaled time, so it only passes while Time.timeScale is above zero.
        yield return new WaitForSeconds(0.5f);
        if (!PlayerPrefs.HasKey("Tutorial"))
        {
            PlayerPrefs.SetInt("TutorialState", 2);
            PlayerPrefs.Save();
        }
        chekMode();

        // Hands the time that is left to the next clearing game, which reads it in Start.
        Player.instance.timeForClearing = timer;
        SceneLoader.Instance.SwitchToScene(Scenes.Map);
    }

    protected override void CalculateStars(string sceneName, int previousLevel)
    {
        {
            int tempStars = 0;
            // One star fewer than the character count; for example, 4 characters give 3 stars.
            int stars = m_currentNumberOfCharacter - 1;

            if (PlayerPrefs.HasKey(sceneName))
            {
                tempStars = PlayerPrefs.GetInt(sceneName);
            }
            else
            {
                PlayerPrefs.SetInt(sceneName, 0);
                tempStars = 0;
            }
            // This is read before any update, so the player object receives the previous best
            // rather than this game's result.
            Player.instance.numberStarsInLevel = PlayerPrefs.GetInt(sceneName);
            Player.instance.previousLevel = previousLevel;

            // A result is stored only if it beats the saved best. The switch writes only values 0
            // to 5, so a star count outside that range is not saved.
            if (stars > tempStars)
            {
                switch (stars)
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
            Debug.Log(m_currentNumberOfCharacter + "   " + stars);
            PlayerPrefs.Save();
        }
    }
}
