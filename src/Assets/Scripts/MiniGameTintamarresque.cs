/*
 * Runs a picture-matching mini-game: characters stand on stools in the pose arrangement of one
 * database entry, and the player picks the picture card with the same arrangement from an endless
 * scroll. Start builds one hidden card per entry. LoadTintamarresque slides the picked card up and
 * runs CourotineForPhoto, which compares card and arrangement slot by slot and scores a match.
 * After the picture slides back, it calls InitCharactersPositions to pick a new arrangement, show
 * a card set and reseat the characters. m_TintamarresqueInProgress and the scroll's dragAllow
 * block a second pick until that finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using FenveFen;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameTintamarresque : MiniGame
{
    #region Static Variables

    /// <summary>
    /// Set in Awake; the cards reach the running game through it.
    /// </summary>
    public static MiniGameTintamarresque instance;

    #endregion

    #region Public Variables


    public delegate void CharacterDelegate();

    #endregion
    #region Serialized Fields

    [SerializeField]
    private CharacterTintamarresque[] m_TintamarresqueCharactersDB;        // Database of Tintamarresque Characters
    [Header("Databases")]
    [SerializeField]
    private List<TintamarresqueObject> m_TintamarresqueDB = new List<TintamarresqueObject>();   // Database of Tintamarresque
    [SerializeField]
    private FenveFen.Scenes m_NextScene = FenveFen.Scenes.Map;
    [Header("Variables")]
    [SerializeField]
    private Transform m_TintamarresqueTarger; // Holder for instantiating TintamarresqueObjects
    [SerializeField]
    private GameObject m_TintamarresqueSmallGameObject;        // Prefab of Simple Tintamrresque Background
    [SerializeField]
    private GameObject m_TintamarresqueBigGameObject;    // Prefab of Simple Tintamrresque Background for easy mode
    private GameObject m_TintamarresqueGameObject;
    /// <summary>
    /// Number of correct photos that ends the game, and the denominator for star shares.
    /// </summary>
    [SerializeField]
    private int m_maxNumberOfCharacter;
    /// <summary>
    /// Correct photos so far; raised only in CourotineForPhoto.
    /// </summary>
    [SerializeField]
    private int m_currentNumberOfCharacter;
    /// <summary>
    /// Index into m_TintamarresqueDB of the arrangement the characters are currently posed in;
    /// currentStates reads it.
    /// </summary>
    [SerializeField]
    private int m_CurrentStateId;                       // Current selected state
    /// <summary>
    /// EndGame picks its closing voice line by whether this is above zero.
    /// </summary>
    private int m_ShootsCount;                          // Count of shootings
    public LerpTintamaresque lerper;
    [SerializeField]
    private ScrollRectEndlessForTintamaresque m_ScrollRectEndless;  // Intefnite scroll
    [SerializeField]
    private SpriteRenderer           m_SelectedTintamarresque;       // Selected Tintamarresque Background Object
    private Vector3                  m_SelectedTintamarresquePosition;// Position for selected Tintamaresque
    private Vector3                  m_SelectedTintamarresqueScale;   // Scale for selected Tintamaresque
    private SkeletonAnimation[]      m_SelectedTintamarresqueFaces;   // It`s a stool, bear and others
    [SerializeField]
    private TintamarresqueStool[]    m_Stools;                       // Stools for all characters
    [SerializeField]
    private CharacterTintamarresque[] m_Characters;                     // All characters
    /// <summary>
    /// Set when a card is picked and cleared only after the picture has slid back, so
    /// LoadTintamarresque ignores picks in between.
    /// </summary>
    private bool                     m_TintamarresqueInProgress;     // Busy or not
    [SerializeField]
    private SkeletonAnimation        m_LeftDoor;                     // Spine animation for door

    private int                      m_InitedCharacters;        // count of initilized chars
    [SerializeField]
    private SpriteRenderer           m_Flashlight;              // Spotlight after shoot
    [SerializeField]
    private GameObject               m_TutorialScroll;
    [SerializeField]
    private GameObject               m_TutorialSelect;
    /// <summary>
    /// 0 while the tutorial waits for the right card to be centred, 1 once it is; during the
    /// tutorial LoadTintamarresque accepts picks only at 1.
    /// </summary>
    private int                      m_TutorialState;   
    private bool                     m_IsTutorial;
    [SerializeField]
    private Toggle                   m_Toggle;  

    private string[]                 m_CharacterAnimationsStates = new string[] { "cat_girl", "dog_boy", "rhinoceros_girl" };
    private float first_anim_duration = 1f;
    /// <summary>
    /// Slide-back durations for the picture: second_fast after a correct photo, second_slow after a
    /// wrong one.
    /// </summary>
    private float second_fast = 1.2f;
    private float second_slow = 4f;
    private Vector2 m_TempTintamaressquePosition;
    /// <summary>
    /// Local y the selected picture starts its slide from and returns to.
    /// </summary>
    private float lowest_pos = 20f;
    /// <summary>
    /// True while every slot of the picked card matches the arrangement; set by CourotineForPhoto
    /// and read again in its delayed callback.
    /// </summary>
    private bool isFill = true;
 
    public List<TintamarresqueObject> tintamarresqueDB
    {
        get { return m_TintamarresqueDB; }
    }
    public int currentStateId
    {
        get
        {
            return m_CurrentStateId;
        }
        set
        {
            m_CurrentStateId = value;
        }
    }
    /// <summary>
    /// Builds a new array on every read, from the entry at m_CurrentStateId.
    /// </summary>
    public TintamarresqueState[] currentStates
    {
        get
        {
            return m_TintamarresqueDB[m_CurrentStateId].GetAllStates;
        }
    }
    public ScrollRectEndlessForTintamaresque scrollRect
    {
        get
        {
            return m_ScrollRectEndless;
        }
    }
    public TintamarresqueStool[] stools
    {
        get
        {
            return m_Stools;
        }
    }
    public CharacterTintamarresque[] characters
    {
        get
        {
            return m_Characters;
        }
    }
    public Toggle toggle
    {
        get
        {
            return m_Toggle;
        }
    }

    #endregion
    [SerializeField] private GameObject m_Tutorial;
    [SerializeField] private GameObject m_ButtonForPhoto;

    /// <summary>
    /// One card object per entry, indexed like m_TintamarresqueDB after its shuffle.
    /// </summary>
    private GameObject[] m_ArrayOfTintamaresqueGO;
    [SerializeField]private ConfigurationTintamarresque config;

    /// <summary>
    /// Number of non-matching cards left hidden each round: 3 in easy mode, 1 otherwise.
    /// </summary>
    private int countImageForChoice;

    #region Private Methods
    #region Overrides
    protected override void Awake()
    {
        base.Awake();
        m_ScrollRectEndless.dragAllow = false;
        instance = this;
        m_currentNumberOfCharacter = 0;
        // The static index outlives the scene, so it is cleared until a card is enabled again.
        Tintamarresque.currentTintamarresque = -1;
        // The key is written after the first correct photo during the tutorial's select step, so
        // its absence restarts the tutorial.
        if (!PlayerPrefs.HasKey("Tutorial_Tintamarresque"))
        {
            m_IsTutorial = true;
        }

        Time.timeScale = 1f;
        m_CountPills.text = Player.instance.pills.ToString();
    }

    private void Start()
    {
        OpenLeftDoor();

        for (int i = 0; i < m_Stools.Length; i++)
        {
            m_Stools[i].Init();
        }

        m_SelectedTintamarresquePosition = m_SelectedTintamarresque.transform.localPosition;
        m_SelectedTintamarresqueScale = m_SelectedTintamarresque.transform.localScale;
        // Each child of the selected picture is a face that CourotineForPhoto fills for one slot,
        // so child order must match slot order.
        m_SelectedTintamarresqueFaces = new SkeletonAnimation[m_SelectedTintamarresque.transform.childCount];
        for (int i = 0; i < m_SelectedTintamarresque.transform.childCount; i++)
        {
            m_SelectedTintamarresqueFaces[i] = m_SelectedTintamarresque.transform.GetChild(i).GetComponent<SkeletonAnimation>();
        }
        m_CurrentStateId = UnityEngine.Random.Range(0, m_TintamarresqueDB.Count);
        m_TintamarresqueDB = FenveFen.Utils.Shuffle<TintamarresqueObject>(m_TintamarresqueDB);
        m_ArrayOfTintamaresqueGO = new GameObject[m_TintamarresqueDB.Count];
        // Easy mode uses the larger card prefab and hides three wrong cards per round instead of
        // one.
        if (GameSettings.IsEasyModeEnabled())
        {
            countImageForChoice = 3;
            m_TintamarresqueGameObject = m_TintamarresqueBigGameObject;
        }
        else
        {
            countImageForChoice = 1;
            m_TintamarresqueGameObject = m_TintamarresqueSmallGameObject;
        }
        for (int i = 0; i < m_TintamarresqueDB.Count; i++)
        {
            // Cards start inactive; InitCharactersPositions decides which are shown each round.
            var tintamarresque = Instantiate(m_TintamarresqueGameObject);
            tintamarresque.transform.SetParent(m_TintamarresqueTarger);
            tintamarresque.transform.localScale = Vector3.one;
            // The id passed is the card's index in the shuffled list, which CourotineForPhoto uses
            // to find its entry.
            tintamarresque.GetComponent<Tintamarresque>().Init(m_TintamarresqueDB[i], i);
            tintamarresque.SetActive(false);
            m_ArrayOfTintamaresqueGO[i] = tintamarresque;
        }
        m_CharacterAnimationsStates = FenveFen.Utils.Shuffle<string>(m_CharacterAnimationsStates);
        for (int i = 0; i < m_Characters.Length; i++)
        {
            m_Characters[i].Init(i);
        }
        timer = timerDuration;
        InitTimer();
        // The last callback plays the swipe sound only while the tutorial runs.
        m_ScrollRectEndless.Init(3, 15f, ScrollRectEndlessForTintamaresque.ScrollType.Move, ScrollRectEndlessForTintamaresque.EndlessType.Accurate, "EnableObject", null, () => { if (m_IsTutorial) { AudioController.PlaySound("tintamaresque_swipe"); } });
        AudioController.PlaySound("hp-22");
        if (GameSettings.IsEasyModeEnabled())
        {
            // Larger grid cells fit the big easy-mode prefab; normal mode resizes and offsets the
            // holder instead.
            m_TintamarresqueTarger.GetComponent<GridLayoutGroup>().cellSize = new Vector3(715, 400);
            m_TintamarresqueTarger.GetComponent<GridLayoutGroup>().spacing = new Vector3(40, 20);
        }
        else
        {
            m_TintamarresqueTarger.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(1500f, 654f);
            m_TintamarresqueTarger.gameObject.GetComponent<RectTransform>().localPosition = new Vector2(0,-40);
        }
        StartCoroutine(StartGame());
    }
    #endregion
    /// <summary>
    /// Counts calls and runs charDelegate once the count reaches the number of characters, then
    /// resets, so the callback fires once after the last report. With 3 characters, the third call
    /// invokes it and sets the count back to 0.
    /// </summary>
    public void InitCharacter(CharacterDelegate charDelegate = null)
    {
        m_InitedCharacters++;
        if (m_InitedCharacters == m_Characters.Length)
        {
            if (charDelegate != null)
                charDelegate();
            m_InitedCharacters = 0;
        }
    }
    /// <summary>
    /// Waits 2 s, closes the door, waits 2 s more, then starts the timer and marks the game active.
    /// </summary>
    protected override IEnumerator StartGame()
    {
        yield return new WaitForSeconds(2f);
        m_TintamarresqueTarger.gameObject.GetComponent<RectTransform>().localPosition = new Vector2(0, -40);
        CloseLeftDoor();
        yield return new WaitForSeconds(2f);
        StartCoroutine(GameTimer());
        isActive = true;
    }
    /// <summary>
    /// Waits for the closing voice line plus 0.75 s before scoring, using a different line when no
    /// photo succeeded.
    /// </summary>
    protected override IEnumerator EndGame()
    {
        AudioController.StopSound();
        if (m_ShootsCount > 0)
        {
            AudioController.PlaySound("hp-18");
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-18").length + 0.75f);
        }
        else
        {
            AudioController.PlaySound("hp-19");
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-19").length + 0.75f);
        }
        // Sets the general tutorial step only when the general tutorial key is absent.
        if (!PlayerPrefs.HasKey("Tutorial"))
        {
            PlayerPrefs.SetInt("TutorialState", 2);
            PlayerPrefs.Save();
        }

        chekMode();
        RateMe();
    }
    /// <summary>
    /// Maps the share of required photos taken to 0-5 stars in steps of 0.2, except that 5 needs
    /// 0.96. For example, 7 of 10 gives 0.7, which is at least 0.6, so 3 stars. With a zero maximum
    /// and nothing caught, 0/0 is NaN, which fails every test and gives 0.
    /// </summary>
    protected override void CalculateStars(string sceneName, int previousLevel)
    {
        int loadedPreviousState = 0;
        int currentState = 0;

        float caughtShare = (float)m_currentNumberOfCharacter / m_maxNumberOfCharacter;
        if (caughtShare >= 0.96f)
        {
            currentState = 5;
        }
        else if (caughtShare >= 0.8f)
        {
            currentState = 4;
        }
        else if (caughtShare >= 0.6f)
        {
            currentState = 3;
        }
        else if (caughtShare >= 0.4f)
        {
            currentState = 2;
        }
        else if (caughtShare >= 0.2f)
        {
            currentState = 1;
        }
        else
        {
            currentState = 0;
        }

        // On first play 0 is stored, so the read below always finds a value.
        if (PlayerPrefs.HasKey(sceneName))
        {
            loadedPreviousState = PlayerPrefs.GetInt(sceneName);
        }
        else
        {
            PlayerPrefs.SetInt(sceneName, 0);
            loadedPreviousState = 0;
        }

        // Read before any update, so numberStarsInLevel holds the previous best, not this run's
        // result.
        Player.instance.numberStarsInLevel = PlayerPrefs.GetInt(sceneName);
        Player.instance.previousLevel = previousLevel;

        // Only an improvement is written, so the saved value is the best result so far.
        if (currentState > loadedPreviousState)
        {
            switch (currentState)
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
    /// <summary>
    /// Slides the scroll card's image out while showing the big picture, or back in while hiding
    /// it. Showing first activates the picture and snaps it to lowest_pos, so the slide to 1.39
    /// always starts from the same spot. callback runs when the tween ends, and a hidden picture is
    /// then deactivated.
    /// </summary>
    private void ShowSelectedTintamaresque(bool show, float dur, TweenCallback callback, Tintamarresque scroll_tintamaresque)
    {
        scroll_tintamaresque.ShowImage(!show, dur);

        if (show)
        {
            m_SelectedTintamarresque.gameObject.SetActive(true);
            var pos = m_SelectedTintamarresque.transform.localPosition;
            pos.y = lowest_pos;
            m_SelectedTintamarresque.transform.localPosition = pos;
        }
        m_SelectedTintamarresque.transform.DOLocalMoveY(show ? 1.39f : lowest_pos, dur).SetEase(Ease.Linear).OnComplete(() =>
        {
            callback();
            if (!show)
            {
                m_SelectedTintamarresque.gameObject.SetActive(false);
            }
        });
    }
    
    /// <summary>
    /// Clears the pause that CourotineForPhoto polls after a full match, hides the photo button and
    /// calls config.ToStart.
    /// </summary>
    public void DoPhoto()
    {
        instance.isPause = false;
        m_ButtonForPhoto.SetActive(false);
        config.ToStart();
    }
    
    /// <summary>
    /// A matching slot gives its face the skin of the character on that stool; a mismatch shows the
    /// cross skin and clears isFill. Each face takes the slot's size as its local position and its
    /// flip as a mirrored x scale.
    /// </summary>
    public IEnumerator CourotineForPhoto()
    {
        isFill = true;
        for (int i = 0; i < m_SelectedTintamarresqueFaces.Length; i++)
        {
            var face = m_SelectedTintamarresqueFaces[i];
            face.gameObject.SetActive(true);
            // Both sides use the same slot i, so the card's states, the faces and m_Stools must
            // all follow one slot order.
            if (m_TintamarresqueDB[tempTintamarresque.tintamarresqueId].GetAllStates[i] == currentStates[i])
            {
                face.skeleton.SetSkin(m_Stools[i].currentCharacter.skeleton.skin.name);
            }
            else
            {
                isFill = false;
                face.skeleton.SetSkin("cross");
            }

            face.transform.localPosition = m_TintamarresqueDB[tempTintamarresque.tintamarresqueId].states[i].size;
            if (m_TintamarresqueDB[tempTintamarresque.tintamarresqueId].states[i].flip)
            {
                face.transform.localScale = new Vector3(-Mathf.Abs(face.transform.localScale.x), face.transform.localScale.y, face.transform.localScale.z);
            }
            else
            {
                face.transform.localScale = new Vector3(Mathf.Abs(face.transform.localScale.x), face.transform.localScale.y, face.transform.localScale.z);
            }
        }
        // On a full match the coroutine sets the pause, calls config.ToFinish and polls every 0.05
        // s until isPause is cleared, as DoPhoto does, then flashes and plays the shutter.
        if (isFill)
        {
            instance.isPause = true;
            config.ToFinish();
            while (instance.isPause)
            {
                yield return new WaitForSeconds(0.05f);
            }

            Flashlight();
            AudioController.PlaySound(new string[] { "CameraShutter", "hp-16" });
        }
        else
        {
            AudioController.PlaySound("hp-24");
        }

        // After 1.5 s, with the time scale ignored, the faces are hidden, the result is scored and
        // the picture slides back.
        DOVirtual.DelayedCall(1.5f, () =>
        {
            for (int i = 0; i < m_SelectedTintamarresqueFaces.Length; i++)
            {
                m_SelectedTintamarresqueFaces[i].gameObject.SetActive(false);
            }

            var dur = isFill ? second_fast : second_slow;
            if (isFill)
            {
                if (m_TutorialState == 1)
                {
                    m_TutorialSelect.gameObject.SetActive(false);
                    PlayerPrefs.SetInt("Tutorial_Tintamarresque", 1);
                    m_IsTutorial = false;
                }

                m_currentNumberOfCharacter++;
                // A star is earned each time the share reaches the next fifth. With 10 required,
                // the first star comes at 2 photos (0.2) and the second at 4. At most one star is
                // given per photo.
                if ((float)m_currentNumberOfCharacter / m_maxNumberOfCharacter >= ((m_StarsCount + 1) * 1f) / 5)
                {
                    StartCoroutine(Star(m_StarsCount, true));
                    m_StarsCount += 1;
                }

                // Reaching the required count stops and ends the game; the slide-back below still
                // runs.
                if (m_currentNumberOfCharacter >= m_maxNumberOfCharacter)
                {
                    StopGame();
                    StartCoroutine(EndGame());
                }

                AddCoins(25);

                m_ShootsCount++;
            }
            
            // Only when the slide-back ends are picks re-enabled and the characters reseated on a
            // new arrangement, with drag set again through the delegate passed on.
            ShowSelectedTintamaresque(false, dur, () => {
                m_SelectedTintamarresque.gameObject.SetActive(false);
                m_TintamarresqueInProgress = false;
                m_ScrollRectEndless.dragAllow = true;
                m_Toggle.isOn = true;
                InitCharactersPositions(() => { scrollRect.dragAllow = true; });        
            }, tempTintamarresque);

            
        }, true);
    }
    /// <summary>
    /// Card picked by the last accepted LoadTintamarresque; CourotineForPhoto reads its id, and its
    /// image is copied to the big picture.
    /// </summary>
    private Tintamarresque tempTintamarresque;
    /// <summary>
    /// During the tutorial, picks are ignored until the right card has been centred (state 1). Drag
    /// is turned off on every call, but a picture loads only when no pick is in progress; the flag
    /// set here is cleared by the slide-back in CourotineForPhoto.
    /// </summary>
    public void LoadTintamarresque(Tintamarresque m_tempTintamarresque)
    {
        if (m_IsTutorial)
        {
            if (m_TutorialState != 1)
            {
                return;
            }
            else
            {
                m_TutorialSelect.gameObject.SetActive(false);
            }
        }
        m_ScrollRectEndless.dragAllow = false;
        if (!m_TintamarresqueInProgress)
        {
            tempTintamarresque = m_tempTintamarresque;
            m_Toggle.isOn = false;
            m_TempTintamaressquePosition = tempTintamarresque.transform.position;
            m_SelectedTintamarresque.sprite = tempTintamarresque.image.sprite;
            ShowSelectedTintamaresque(true, first_anim_duration, () => { StartCoroutine(CourotineForPhoto()); }, tempTintamarresque);
            
            m_TintamarresqueInProgress = true;
        }
    }

    /// <summary>
    /// Checks the card last enabled in the scroll; needs Tintamarresque.currentTintamarresque to be
    /// set by EnableObject, as it is -1 until then.
    /// </summary>
    private bool IsCorrectItemVisible()
    {
        return m_TintamarresqueDB[GetCurrentTintamarresque()].IsEquals(currentStates);
    }
    /// <summary>
    /// Returns the static index of the card last enabled.
    /// </summary>
    private int GetCurrentTintamarresque(int offset = 0)
    {
        return Tintamarresque.currentTintamarresque;
    }
    /// <summary>
    /// During the tutorial, hides both hints. It moves to state 1 and releases lerper's hold when
    /// the centred card matches the arrangement; otherwise it returns to state 0.
    /// </summary>
    public void EnableTutorial()
    {
        if (m_IsTutorial)
        {
            if (!IsCorrectItemVisible())
            {
                m_TutorialScroll.gameObject.SetActive(false);
                m_TutorialSelect.gameObject.SetActive(false);
                m_TutorialState = 0;
            }
            else
            {
                m_TutorialSelect.gameObject.SetActive(false);
                m_TutorialScroll.gameObject.SetActive(false);
                m_TutorialState = 1;
                lerper.SetHold(false);
            }
        }
    }
    
    /// <summary>
    /// Hides the tutorial button only the first time, recorded by a saved key.
    /// </summary>
    public void HideTutorialButton()
    {
        if (!PlayerPrefs.HasKey("tintamarresqueButton"))
        {
            m_Tutorial.SetActive(false);
            PlayerPrefs.SetInt("tintamarresqueButton", 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Starts a round: frees all stools, picks an arrangement different from the last, and shows
    /// its card along with some others. It then sends each character to a random free stool with
    /// the pose for that stool's slot.
    /// </summary>
    [ContextMenu("Init Chars")]
    public void InitCharactersPositions(CharacterDelegate characterDelegate = null)
    {
        
        AudioController.PlaySound("steps_friends");
        List<int> arrayOfTints = new List<int>();
        for (int i = 0; i < m_Stools.Length; i++)
        {
            m_Stools[i].isBusy = false;
        }
        for (int i = 0; i < m_ArrayOfTintamaresqueGO.Length; i++)
        {
            m_ArrayOfTintamaresqueGO[i].SetActive(false);
            arrayOfTints.Add(i);
        }
        int counter;
        // Needs at least two entries; with one, no different index exists and the loop does not
        // end.
        do { 
            counter = UnityEngine.Random.Range(0, m_TintamarresqueDB.Count);
        } while (counter == m_CurrentStateId);
        m_CurrentStateId = counter;
        // The list still holds i at position i here, so removing at the state id removes exactly
        // that card.
        arrayOfTints.RemoveAt(m_CurrentStateId);
        m_ArrayOfTintamaresqueGO[m_CurrentStateId].SetActive(true);
        // Shows Count minus countImageForChoice other cards at random. With 6 entries, 5 remain in
        // the list, so normal mode shows 4 more (5 visible, 1 hidden) and easy mode 2 more (3
        // visible, 3 hidden).
        for (int i = arrayOfTints.Count-countImageForChoice; i > 0; i--)
        {
            int temp = UnityEngine.Random.Range(0, arrayOfTints.Count);
            m_ArrayOfTintamaresqueGO[arrayOfTints[temp]].SetActive(true);
            arrayOfTints.RemoveAt(temp);
        }
        // From here on, tutorial picks are accepted.
        m_TutorialState = 1;
        int rnd;
        for (int i = 0; i < characters.Length; i++)
        {

            // Needs at least as many stools as characters, or a free stool is never found.
            do
            {
                rnd = UnityEngine.Random.Range(0, m_Stools.Length);
            }
            while (m_Stools[rnd].isBusy);

            m_Stools[rnd].isBusy = true;
            // The stool remembers its character so CourotineForPhoto can copy that character's
            // skin onto the face for this slot.
            m_Stools[rnd].currentCharacter = characters[i].animationController;

            // The pose comes from the slot with the stool's index, so stool order defines slot
            // order.
            characters[i].MoveTo(m_Stools[rnd], m_TintamarresqueDB[m_CurrentStateId].states[rnd],characterDelegate);

        }
        m_ScrollRectEndless.dragAllow = false;
    }
    
    public void OpenLeftDoor()
    {
        m_LeftDoor.state.SetAnimation(0, "Open", false);
    }
    public void CloseLeftDoor()
    {
        m_LeftDoor.state.SetAnimation(0, "Close", false);
    }

    /// <summary>
    /// Snaps the overlay to opaque white, then fades its alpha to 0 over 0.6 s.
    /// </summary>
    public void Flashlight()
    {
        m_Flashlight.color = Color.white;
        m_Flashlight.DOColor(new Color(1, 1, 1, 0f), 0.6f);
    }

    
    #endregion


}
