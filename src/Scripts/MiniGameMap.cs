/*
 * Runs a scrolling photo mini game. Characters come out of registered spawners while a target
 * slides left or right, and each capture zooms the camera, pays coins and raises a
 * caught-character count. Awake freezes time and sizes the battery timer: 120 seconds with two
 * batteries if the player owns item 5, otherwise 60 seconds with one. Start either runs the intro
 * coroutine or, in scene 3 while ads are enabled, shows a buy panel until OnAdsEnabled unlocks the
 * game. The intro sets timeScale back to 1 and starts the timer. Stars are earned in fifths of the
 * maximum count, and the game ends when the count reaches the maximum.
 */
using DG.Tweening;
using FenveFen;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiniGameMap : MiniGame
{
    public enum MapType
    {
        Bordered,
        Looped,
        Castle
    }

    public static MiniGameMap instance;
    [SerializeField]
    private List<MapObjectSpawner> m_ActiveSpawners = new List<MapObjectSpawner>();
    [SerializeField]
    private string m_AudioSourceInStart;
    [SerializeField]
    private FenveFen.Scenes m_NextScene = FenveFen.Scenes.Map;
    [SerializeField]
    private int m_maxNumberOfCharacter;
    [SerializeField]
    private int m_currentNumberOfCharacter;
    [SerializeField]
    private int m_AlbumId;
    [SerializeField]
    private Image m_FlashLight;
    [SerializeField]
    private Transform m_MovingCamera;
    [SerializeField]
    private float m_MovingSpeed = 1.5f;
    /// <summary>
    /// The slide direction: -1 moves the target toward negative x and +1 toward positive x;
    /// ChangeDirection flips the sign.
    /// </summary>
    public int m_Direction;
    /// <summary>
    /// This starts at zero, so the first capture is allowed once Time.time reaches
    /// m_CaptureCooldown.
    /// </summary>
    private float m_CaptureTimer;
    /// <summary>
    /// Because this starts far in the past, the first SpawnManager call spawns at once.
    /// </summary>
    private float m_SpawnTimer = -999;
    private float m_SpawnCooldown;
    [SerializeField]
    private int m_CaptureCooldown = 2;
    [SerializeField]
    private Transform m_LoopTarger;
    [SerializeField]
    private MapType m_MapType;
    [SerializeField]
    private Text[] m_PoolMoneyText;
    [SerializeField]
    private Transform m_MovingTarget;
    [SerializeField]
    private Canvas m_Canvas;
    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private Image m_FocusImage;
    [SerializeField]
    private Image m_CoinImage;
    [SerializeField]
    private Image m_PhotoImage;
    private Vector3 m_CoinMovePosition;
    private Vector3 m_PhotoMovePosition;
    [SerializeField]
    private Image m_CameraImage;
    [SerializeField]
    private Animator m_LensAnimator;
    [SerializeField]
    private Image m_TargetPanel;
    [SerializeField]
    private Image m_MiniTargetPanel;
    [SerializeField]
    private Image[] m_BatteryImages;
    private int m_BatteryCount;
    [SerializeField]
    private GameObject m_BuyLevel;

    public List<MapObjectSpawner> activeSpawners
    {
        get
        {
            return m_ActiveSpawners;
        }
    }

    public MapType mapType
    {
        get
        {
            return m_MapType;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        instance = this;
        setTimerStatus = false;
        m_currentNumberOfCharacter = 0;
        if (m_MoneyText != null)
        {
            m_MoneyText.text = Player.instance.coins.ToString();
        }

        // The game stays frozen until StartGame or ZoomCamera sets timeScale back to 1. That is
        // why the intro and zoom tweens run on unscaled time.
        Time.timeScale = 0;
        m_Direction = -1;
        if (Player.instance.itemsDB[5].hasItem)
        {
            m_BatteryCount = 2;
            m_TimerDuration = 120;
            m_BatteryImages[1].transform.parent.gameObject.SetActive(true);
        }
        else
        {
            m_BatteryCount = 1;
            m_TimerDuration = 60;
        }
        timer = timerDuration;
        InitTimer();
        // Each aspect ratio gets its own UI targets for the coin and photo fly-outs. Any other
        // ratio leaves both targets at zero.
        if (AspectManager.currentAspectRatio.type == AspectManager.AspectRatio.AspectRatioType.Resolution_16x9)
        {

                 m_CoinMovePosition = new Vector3(742f,487.5f,0);
                 m_PhotoMovePosition = new Vector3(-481, -625, 0);

        }
        else
        if (AspectManager.currentAspectRatio.type == AspectManager.AspectRatio.AspectRatioType.Resolution_16x10)
        {
                 m_CoinMovePosition = new Vector3(742f, 545f, 0);
                 m_PhotoMovePosition = new Vector3(-481, -725, 0);
        }
        else
        if (AspectManager.currentAspectRatio.type == AspectManager.AspectRatio.AspectRatioType.Resolution_16x8)
        {
                 m_CoinMovePosition = new Vector3(742f, 663f, 0);
                 m_PhotoMovePosition = new Vector3(-481, -800, 0);
        }
    }

    private void Start()
    {
        // The subscription is removed in OnDisable, so a disabled instance no longer gets the
        // purchase callback.
        ManagerGoogle.OnAdsEnabled += OnAdsEnabled;
        m_CountPills.text = Player.instance.pills.ToString();
        if (m_AudioSourceInStart != null)
        {
            AudioController.PlaySound(m_AudioSourceInStart);
        }
        // Scene 3 stays locked while AdMob is enabled. The buy panel replaces the canvas and the
        // game stays paused until OnAdsEnabled is called with false.
        if (m_NumberScene == 3)
        {
            if (!ManagerGoogle.Instance.IsAdmobEnabled())
            {
                StartCoroutine(StartGame());
            }
            else
            {
                m_BuyLevel.SetActive(true);
                m_Canvas.gameObject.SetActive(false);
                isPause = true;
            }
        }
        else
        {

                StartCoroutine(StartGame());
        }
    }

    private void OnDisable()
    {
        ManagerGoogle.OnAdsEnabled -= OnAdsEnabled;
    }

    public void OnAdsEnabled(bool isAdsDisabled)
    {
        Debug.Log(isAdsDisabled);
        // Only a false argument unlocks the game: it shows the canvas again, hides the buy panel
        // and runs the intro.
        if (!isAdsDisabled)
        {
            m_Canvas.gameObject.SetActive(true);
            m_BuyLevel.SetActive(false);
            isPause = false;
            StartCoroutine(StartGame());
        }
    }

    public void Exit()
    {
        PlayerPrefs.SetInt("BuyWedding", 2);
        // The easy-mode level counter moves forward only for a non-random level played in easy
        // mode.
        if (!Player.instance.isRandomLevel)
        {
            if (PlayerPrefs.GetInt("easy_mode") == 1)
            {
                PlayerPrefs.SetInt("currentLevelEasyMode", PlayerPrefs.GetInt("currentLevelEasyMode") + 1);
            }
        }
        SceneLoader.Instance.SwitchToScene(Scenes.Map);
    }

    public void Action()
    {
        BillingManager.Instance.Purchase(BillingManager.Products.SKU_ADMOB);
    }

    public void ChangeDirection()
    {
        // In scene 7 the round ends when the target turns back from the positive direction. The
        // flip below still happens.
        if (m_NumberScene == 7)
        {
            if (m_Direction > 0)
            {
                StartCoroutine(EndGame());
                isPause = true;
            }
        }
        m_Direction = -m_Direction;

        // Every active spawner resets its collider so that it responds again after the turn.
        for (int i = 0; i < m_ActiveSpawners.Count; i++)
        {
            m_ActiveSpawners[i].ResetCollider();
        }
    }

    public bool DoCapture()
    {
        // Uses scaled time; for example, with a cooldown of 2 and a last capture at 10.0, a call
        // at 11.5 returns false and a call at 12.0 returns true and restarts the cooldown.
        if (Time.time >= m_CaptureTimer + m_CaptureCooldown)
        {
            m_CaptureTimer = Time.time;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Passed to GameTimer as a callback. While the second battery exists it drains over the 120 to
    /// 60 second range; for example, a timer of 90 gives a fill of (90-60)/60 = 0.5.
    /// </summary>
    void InitBattery()
    {
        if (m_BatteryCount > 1)
        {
            if (60 < timer && timer <= 120)
            {
                m_BatteryImages[m_BatteryCount - 1].fillAmount = (timer - 60) / 60f;
                InitBatteryColor(m_BatteryImages[m_BatteryCount - 1]);
            }
            // When the fill drops to 0.02 or below (a timer of about 61.2), the first battery
            // takes over; for example, a timer of 61 gives a fill of 0.0167, so the count drops to
            // 1.
            if (m_BatteryImages[m_BatteryCount - 1].fillAmount <= 0.02f)
            {
                m_BatteryCount--;
            }
        }
        else
        {
            if (0 < timer && timer <= 60)
            {
                // The last battery drains over the final minute; for example, a timer of 15 gives
                // a fill of 0.25.
                m_BatteryImages[m_BatteryCount - 1].fillAmount = timer / 60f;
                InitBatteryColor(m_BatteryImages[m_BatteryCount-1]);
            }
        }
    }

    void InitBatteryColor(Image image)
    {
        // Below 0.3 the image takes the low tint and below 0.7 the middle tint. At 0.7 or above
        // the color is not touched, so it keeps its current color.
        if (image.fillAmount < 0.3f)
        {
            image.color = new Color(197f / 255f, 51f / 255f, 51f / 255f);
        }
        else
        {
            if (image.fillAmount < 0.7f)
            {
                image.color = new Color(183f / 255f, 197f / 255f, 51f / 255f);
            }
        }
    }

    public void ZoomCamera(Transform zoomPosition, int amount, bool successCapture)
    {
        // Freezes the game and the timer for the zoom. The first tweens use SetUpdate(true) so
        // that they still run while timeScale is 0.
        setTimerStatus = false;
        isPause = true;
        Time.timeScale = 0;
        var position = zoomPosition.position;
        position.z = -10;
        // The focus point is raised 1.5 units and kept 2 units inside every screen edge, so the
        // zoomed view does not leave the screen; z is -10 so the camera stays in front of the
        // scene.
        position.y += 1.5f;
        position.y = Mathf.Clamp(position.y, PNGetScreen.bottom + 2, PNGetScreen.top - 2);
        position.x = Mathf.Clamp(position.x, PNGetScreen.left + 2, PNGetScreen.right - 2);
        if (successCapture)
        {
            m_FocusImage.color = Color.green;
        }
        else
        {
            m_FocusImage.color = Color.red;
        }
        m_LensAnimator.gameObject.SetActive(false);
        m_FocusImage.gameObject.SetActive(true);
        m_MainCamera.transform.DOMove(position, 0.5f).SetUpdate(true);
        m_MainCamera.DOOrthoSize(2, 0.5f).SetUpdate(true).OnComplete(delegate ()
        {
            // A positive amount takes the pooled labels from slot 1 on, and zero or a negative
            // amount takes them from slot 2 on.
            if (amount > 0)
            {
                ShowText(amount, zoomPosition.position,1);
            }
            else
            {
                ShowText(amount, zoomPosition.position,2);
            }
            AudioController.PlaySound("CameraShutter");
            DOVirtual.DelayedCall(0.3f, delegate (){
                m_FocusImage.gameObject.SetActive(false);
                Time.timeScale = 1;
                isPause = false;
                Flashlight();
                // A zero amount skips the coin fly-out, so that capture neither raises the count
                // nor pays coins.
                if (amount != 0)
                {
                    m_CoinImage.transform.position = Vector3.zero;
                    m_CoinImage.gameObject.SetActive(true);
                    m_CoinImage.transform.DOLocalMove(m_CoinMovePosition, 1f).OnComplete(delegate ()
                    {
                        m_currentNumberOfCharacter++;
                        // A star is earned at each fifth of the maximum, one star per coin
                        // arrival. For example, with a maximum of 10 and two stars already earned,
                        // the third star comes when the count reaches 6, because 6/10 >= 3/5.
                        if ((1f*m_currentNumberOfCharacter/m_maxNumberOfCharacter) >= (m_StarsCount+1) /5f)
                        {
                            StartCoroutine(Star(m_StarsCount, true));
                            m_StarsCount++;
                        }
                        // When the count reaches the maximum, the game stops and ends inside this
                        // coin callback. AddCoins still runs afterward.
                        if (m_currentNumberOfCharacter >= m_maxNumberOfCharacter)
                        {
                            StopGame();
                            StartCoroutine(EndGame());
                        }

                        AddCoins(amount);
                        m_CoinImage.gameObject.SetActive(false);
                    });
                }

                m_PhotoImage.transform.position = Vector3.zero;
                m_PhotoImage.gameObject.SetActive(true);
                m_PhotoImage.transform.DOLocalMove(m_PhotoMovePosition, 0.6f).OnComplete(delegate ()
                {
                    m_PhotoImage.gameObject.SetActive(false);
                });
                m_PhotoImage.transform.localRotation = Quaternion.identity;
                m_PhotoImage.transform.DORotate(new Vector3(0, 0, 720), 0.4f, RotateMode.FastBeyond360);
                // By this point timeScale is 1 again, so these return tweens run on scaled time.
                m_MainCamera.transform.DOMove(new Vector3(0,0, -10), 0.5f);
                m_MainCamera.DOOrthoSize(5, 0.5f).OnComplete(delegate ()
                {
                 
                    m_LensAnimator.gameObject.SetActive(true);
                    ShowLens();
                    // The timer resumes only after the camera is back at its normal orthographic
                    // size of 5.
                    setTimerStatus = true;
                });
             
            });
        } );
    }

    void SpawnManager()
    {
        if (Time.time >= m_SpawnTimer + m_SpawnCooldown && m_ActiveSpawners.Count > 0)
        {
            // Random.Range with ints excludes the upper bound, so any registered spawner can be
            // picked.
            m_ActiveSpawners[Random.Range(0, m_ActiveSpawners.Count)].SpawnCharacter();
            m_SpawnTimer = Time.time;
        }
    }

    void Update()
    {
        if (!isPause)
        {
            if (isTimerActive)
            {
                if (m_MovingSpeed != 0)
                {
                    // The target moves toward x = 1000 times the direction at m_MovingSpeed units
                    // per second and keeps its current y. It moves only while the timer runs, but
                    // spawning continues whenever the game is not paused.
                    m_MovingTarget.position = Vector3.MoveTowards(m_MovingTarget.position, new Vector3(1000*m_Direction, m_MovingTarget.position.y), Time.deltaTime * m_MovingSpeed);
                }
            }

            SpawnManager();
        }
    }

    protected override IEnumerator StartGame()
    {
        m_TargetPanel.gameObject.SetActive(true);
        // The waits use real seconds because Awake set timeScale to 0.
        yield return StartCoroutine(Utils.WaitForRealSeconds(2f));
        Debug.Log("2");
        m_TargetPanel.gameObject.SetActive(false);
        m_MiniTargetPanel.gameObject.SetActive(true);
        yield return StartCoroutine(Utils.WaitForRealSeconds(0.6f));
        m_CameraImage.transform.DOMove(new Vector3(m_CameraImage.transform.position.x, PNGetScreen.bottom - 5, 0), 0.8f).SetUpdate(true).SetEase(Ease.InQuad).OnComplete(delegate ()
        {
            m_CameraImage.gameObject.SetActive(false);
            ShowLens();
        });

        yield return StartCoroutine(Utils.WaitForRealSeconds(1));

        Scenes scene = Utils.ToEnum<Scenes>(SceneManager.GetActiveScene().name);
        // The active scene's name is parsed as a Scenes value. Scenes listed in not_allowed_timer
        // run without a countdown or battery drain.
        if (!SceneLoaderSettings.not_allowed_timer.Contains(scene))
        {
            StartCoroutine(GameTimer(InitBattery));
        }
        isActive = true;
        setTimerStatus = true;
        Time.timeScale = 1;
    }

    void EnableLensAnimator()
    {
        m_LensAnimator.enabled = true;
    }

    void ShowLens()
    {
        // The animator is switched off while the lens moves up from below the screen, and
        // EnableLensAnimator switches it back on when the move ends.
        m_LensAnimator.enabled = false;
        // The lens x follows the screen width; for example, a left edge of -10 gives an x of
        // 3.069, so the lens stands at -3.069.
        var x = -0.3069084f * PNGetScreen.left;
        m_LensAnimator.transform.position = new Vector3(-x, PNGetScreen.bottom - 5, 0);
        m_LensAnimator.transform.DOMove(new Vector3(-x, -7.1f, 0), 0.2f).SetUpdate(true).OnComplete(EnableLensAnimator);
    }


    protected override IEnumerator EndGame()
    {
        if (m_NumberScene == 7)
        {
            AudioController.PlaySound("hp-101");
            // The wait is the voice clip's length plus 0.75 seconds of scaled time, so it stalls
            // while timeScale is 0.
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-101").length + 0.75f);
        }
        else
        {
            AudioController.PlaySound("hp-81");
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-81").length + 0.75f);
        }
        
        PlayerPrefs.SetInt("OutdoorAlbum", m_AlbumId);
        PlayerPrefs.Save();
        chekMode();
        RateMe();
    }

    protected override void CalculateStars(string sceneName, int previousLevel)
    {
        int tempStars = 0;
        int stars = 0;

        // The share of characters caught; for example, 7 of 10 gives 0.7, which earns 3 stars. A
        // share of 0.98 or more counts as full.
        float caughtShare = (1.0f * m_currentNumberOfCharacter) / m_maxNumberOfCharacter;
        if (caughtShare >= 0.98f)
        {
            stars = 5;
        }
        else if (caughtShare >= 0.8f)
        {
            stars = 4;
        }
        else if (caughtShare >= 0.6f)
        {
            stars = 3;
        }
        else if (caughtShare >= 0.4f)
        {
            stars = 2;
        }
        else if (caughtShare >= 0.2f)
        {
            stars = 1;
        }
        else
        {
            stars = 0;
        }


        if (PlayerPrefs.HasKey(sceneName))
        {
            tempStars = PlayerPrefs.GetInt(sceneName);
        }
        else
        {
            PlayerPrefs.SetInt(sceneName, 0);
            tempStars = 0;
        }
        // This is read before any update, so the player object gets the previous best, not this
        // result.
        Player.instance.numberStarsInLevel = PlayerPrefs.GetInt(sceneName);
        Player.instance.previousLevel = previousLevel;

        // Only an improvement is saved, so a worse run never lowers the stored stars.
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
        PlayerPrefs.Save();
    }

    public void Flashlight()
    {
        if (m_FlashLight!=null) {
            m_FlashLight.color = Color.white;
            // The flash turns fully white and then fades to transparent over 0.6 seconds.
            m_FlashLight.DOColor(new Color(1, 1, 1, 0), 0.6f); }
    }

    public void DoLoop()
    {
      // Moves the first child 19.2 units to the right of the last child and then makes it the last
      // sibling. Repeated calls rotate the children to form an endless strip.
      m_LoopTarger.GetChild(0).transform.localPosition = m_LoopTarger.GetChild(m_LoopTarger.childCount - 1).transform.localPosition + new Vector3(19.2f, 0, 0);
      m_LoopTarger.GetChild(0).SetAsLastSibling(); 
    }

    public void AddSpawner(MapObjectSpawner spawner, bool spawnOnMoment = false)
    {
        m_ActiveSpawners.Add(spawner);
        if (spawnOnMoment)
        {
            // The spawn uses the entry that was just added, which is the spawner passed in.
            m_ActiveSpawners[m_ActiveSpawners.Count - 1].SpawnCharacter();
        }
    }

    public void ShowText(int value, Vector3 position, int index)
    {
        // Uses the first inactive label at or after index. If every such label is active, nothing
        // is shown.
        for (int i = index; i < m_PoolMoneyText.Length; i++)
        {
            if (!m_PoolMoneyText[i].gameObject.activeSelf)
            {
                m_PoolMoneyText[i].text = "+" + value.ToString();
                RectTransform CanvasRect = m_Canvas.GetComponent<RectTransform>();
                Vector2 ViewportPosition = m_MainCamera.WorldToViewportPoint(position);
                // Converts viewport to canvas coordinates measured from the canvas centre; for
                // example, viewport (0.75, 0.5) on a 1920x1080 canvas gives (480, 0).
                Vector2 WorldObject_ScreenPosition = new Vector2(
                ((ViewportPosition.x * CanvasRect.sizeDelta.x) - (CanvasRect.sizeDelta.x * 0.5f)), ((ViewportPosition.y * CanvasRect.sizeDelta.y) - (CanvasRect.sizeDelta.y * 0.5f)));
                m_PoolMoneyText[i].rectTransform.anchoredPosition = WorldObject_ScreenPosition;
                m_PoolMoneyText[i].gameObject.SetActive(true);
                m_PoolMoneyText[i].transform.localScale = Vector3.zero;
                // The callback reads i after the loop has ended. Because of the break below, i
                // still holds this label's index, so the right label is hidden.
                m_PoolMoneyText[i].transform.DOScale(1, 0.4f).SetUpdate(true).OnComplete(delegate ()
                {
                    m_PoolMoneyText[i].gameObject.SetActive(false);
                });
                break;
            }
        }
    }
}
