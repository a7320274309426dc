/*
 * Shared base for the mini-game scenes. It keeps a countdown in timer, which GameTimer ticks once
 * a second while timerStatus is set, shows it as mm:ss, and pulses the timer during the last five
 * seconds. Subclasses override StartGame, EndGame and CalculateStars. chekMode reads the easy_mode
 * preference, calls CalculateStars with the matching key, and in easy mode advances the saved
 * level progress. Coins and pills live on Player.instance, and the money text is animated on each
 * change.
 */
using DG.Tweening;
using FenveFen;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public abstract class MiniGame : MonoBehaviour
{
    public static bool isActive = false;

    [SerializeField]
    [Header("Timer")]
    protected int m_TimerDuration;
    [SerializeField] protected string jd;
    [SerializeField] protected string m_NameUnlock;
    [SerializeField] protected int m_NumberScene;
    [SerializeField] private Text m_TimerText;
    [SerializeField] protected Text m_MoneyText;
    [SerializeField] private GameObject m_TimeOut;
    [SerializeField] protected Text m_CountPills;
    [SerializeField] protected GameObject m_attention;
    [SerializeField] protected GameObject[] m_StarsGO;

    private bool timerStatus = true;
    private bool timerStatusEnd = true;

    protected int m_StarsCount;
    protected bool m_GameWin;

    public bool isPause;
    public int  timer;
    private int minutes;
    private int seconds;
    private bool isAttention;
    private float alfa;
    public GameObject StarsInLevel;
    public float maxXScale;


    public int timerDuration
    {
        get
        {
            return m_TimerDuration;
        }
    }

    /// <summary>
    /// Writing stores the value on Player.instance first, then pulses the money text to 1.5× in 0.2
    /// s and back to 1× in 0.1 s.
    /// </summary>
    public int coins
    {
        set
        {
            Player.instance.coins = value;
            if (m_MoneyText != null)
            {
                //Scale Money tet

                m_MoneyText.transform.DOScale(1.5f, 0.2f).OnComplete(() =>
                {
                    m_MoneyText.transform.DOScale(1f, 0.1f);
                });

                m_MoneyText.text = value.ToString();
            }
        }

        get
        {
            return Player.instance.coins;
        }

    }

    public void AddCoins(int val)
    {
        // Goes through the setter so the text updates; for example, 5 with a multiplier of 2 adds
        // 10.
        coins += val * Player.coin_multiplier;
    }

    protected virtual void RateMe()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.Map, SceneLoader.TransitionMethod.Default);
    }

    protected virtual void Awake()
    {
        // Kills tweens left over from other scenes before any new ones start.
        DOTween.KillAll();
        if (m_MoneyText != null)
        {
            m_MoneyText.text = Player.instance.coins.ToString();
        }
        // The star bar's original x scale is kept in maxXScale, and the bar starts collapsed to
        // zero width.
        maxXScale = StarsInLevel.transform.localScale.x;
        StarsInLevel.transform.localScale = new Vector3(0f, StarsInLevel.transform.localScale.y, StarsInLevel.transform.localScale.z);
        isPause = false;
        m_StarsCount = 0;
        Player.instance.previousLevel = -1;
        Player.instance.numberStarsInLevel = 0;
        

    }

    protected virtual IEnumerator StartGame()
    {
        yield return null;
        isActive = true;
    }

    protected virtual IEnumerator EndGame()
    {
        isActive = false;
        setTimerStatus = false;
        yield return null;
    }

    /// <summary>
    /// Each tick decrements first and then redraws, so a timer of 60 shows 00:59 at once and the
    /// last tick shows 00:00. While timerStatus is false the loop waits a frame and re-checks, so
    /// StopGame's timer = 0 ends it at the next check.
    /// </summary>
    protected IEnumerator GameTimer(OnTick onTick = null, OnEnd onEnd = null)
    {
        while (timer > 0)
        {
            if (timerStatus)
            {
                timer--;
                InitTimer();
                Attention();

                if (onTick != null)
                {
                    onTick();
                }

                yield return new WaitForSeconds(1f);
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
        }

        if (onEnd != null)
        {
            onEnd();
        }

        // seconds holds the value from the last InitTimer, which is 0 after a normal run-out; Exit
        // needs m_TimeOut, so it is checked here.
        if ((seconds == 0) && (m_TimeOut != null))
        {
            Exit();
            isPause = true;
        }

        if (m_GameWin)
        {
            StartCoroutine(EndGame());
        }
    }

    public void Attention()
    {
        // Called on each tick, so at 5, 4, … 0 seconds a fresh pulse coroutine restarts the scale
        // from 1.
        if (timer <= 5)
        {
            isAttention = true;
            alfa = 0.02f;
            StartCoroutine(AnimationAttention());
        }
    }

    /// <summary>
    /// Shows the Flesh child, swaps background for active after 0.1 s, then hides Flesh after
    /// another second; when isStar is passed as false, only the swap is skipped.
    /// </summary>
    protected IEnumerator Star(int count, bool isStar)
    {
        GameObject go = m_StarsGO[count];
        go.transform.FindChild("Flesh").gameObject.SetActive(true);
        while (isStar)
        {
            yield return new WaitForSeconds(0.1f);
            go.transform.FindChild("background").gameObject.SetActive(false);
            go.transform.FindChild("active").gameObject.SetActive(true);
            isStar = false;
        }
        isStar = true;
        while (isStar)
        {
            yield return new WaitForSeconds(1f);
            isStar = false;
        }
        go.transform.FindChild("Flesh").gameObject.SetActive(false);

    }

    protected virtual void CalculateStars(string sceneName, int previousLevel)
    {
    }

    public void chekMode()
    {
        // A stored 0 or a missing easy_mode key both mean normal mode.
        if (PlayerPrefs.GetInt("easy_mode") == 0)
        {
            if (Player.instance.isRandomLevel)
            {
                CalculateStars("Star_Randomize", 8);

            }
            else
            {
                CalculateStars(jd, m_NumberScene);
            }


        }
        else
        {
            if (Player.instance.isRandomLevel)
            {
                CalculateStars("Star_RandomizeEasyMode", 8);
                // Progress moves only while currentLevelEasyMode is below 11; a random level sets
                // it to 9.
                if (PlayerPrefs.GetInt("Star_RandomizeEasyMode") > 0 && PlayerPrefs.GetInt("currentLevelEasyMode") < 11)
                {
                    PlayerPrefs.SetInt("Unlock_ObservatoryEasyMode", 1);
                    PlayerPrefs.SetInt("currentLevelEasyMode", 9);
                }
            }
            else
            {
                CalculateStars(jd + "EasyMode", m_NumberScene);
                if (PlayerPrefs.GetInt(jd + "EasyMode") > 0 && PlayerPrefs.GetInt("currentLevelEasyMode") < 11)
                {
                    if (m_NameUnlock != null)
                        PlayerPrefs.SetInt(m_NameUnlock, 1);
                    // Example: scene 3 with at least one stored star sets the level to 4.
                    PlayerPrefs.SetInt("currentLevelEasyMode", m_NumberScene + 1);
                }
            }

        }
        PlayerPrefs.Save();
    }

    public IEnumerator AnimationAttention()
    {
        m_TimerText.color = Color.red;
        GameObject go = m_TimerText.gameObject.transform.parent.gameObject;
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        while (isAttention)
        {
            // Grows by alfa (0.02) every 0.05 s, so it takes about five steps to go from 1 to 1.1,
            // then holds at 1.1 and ends.
            if (go.transform.localScale.x < 1.1f)
                go.transform.localScale = new Vector3(go.transform.localScale.x + alfa, go.transform.localScale.y + alfa, go.transform.localScale.z);
            else
            {
                isAttention = false;
                go.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
            }
            yield return new WaitForSeconds(0.05f);
        }
    }


    public void InitTimer()
    {
        if (m_TimerText == null || timer == -1)
        {
            return;
        }

        minutes = timer / 60;
        // Example: 125 gives 2 minutes and 5 seconds, shown as 02:05.
        seconds = timer % 60;

        m_TimerText.text = string.Format("{0:D2}:{1:D2}", minutes, seconds);
    }

    public bool setTimerStatus
    {
        set { timerStatus = value; }
    }

    public virtual void DoPhoto()
    {

    }

    protected virtual bool isTimerActive
    {
        get
        {
            if (m_TimerText == null || timerDuration == 0 || timerStatus == false)
            {
                return false;
            }
            return true;
        }
    }

    public void StopGame()
    {
        isActive = false;
        setTimerStatus = false;
        // Setting timer to 0 lets a running GameTimer leave its loop and run its end steps.
        timer = 0;
    }

    public void timerOutActivate() 
    {
        if(m_TimeOut != null)
        m_TimeOut.SetActive(true);
    }

    public void timerOutDeactivate()
    {
        if (m_TimeOut != null)
            m_TimeOut.SetActive(false);
    }

    public void ChangePills()
    {
        m_CountPills.text = Player.instance.pills.ToString();
    }

    public void UsePills()
    {

        if (Player.instance.pills > 0)
        {
            Player.instance.pills--;
            // A pill gives 20 more seconds, resets the red, enlarged timer and starts a new
            // GameTimer coroutine.
            timer = 20;
            m_TimerText.color = Color.white;
            m_TimerText.gameObject.transform.parent.gameObject.transform.localScale = Vector3.one;
            timerOutDeactivate();
            StartCoroutine(GameTimer());
            ChangePills();
            isPause = false;
        }
    }

    public void BuyPills()
    { }

    public void Exit()
    {
        // m_TimeOut must be assigned, since it is used here without a null check.
        m_TimeOut.SetActive(false);
        StartCoroutine(EndGame());
    }


    public delegate void OnTick();
    public delegate void OnEnd();

}
