/*
 * Runs a makeup mini-game in rounds: a character walks into the room, then a mirror view shows a
 * target look, and the player steps through numbered attachments for one highlighted slot at a
 * time until that slot matches. Init builds each round by drawing random targets, pre-solving two
 * or three slots and queueing the rest. ChangeItem feeds InitCurrentSlot, which either advances
 * through NextSlot or, once the queue is empty, finishes the round. DoPhoto then runs
 * TakePhotoCoroutine, which awards a star and coins and either calls Init again or ends the game
 * after five stars. m_IsBusy and m_SearchItem block manual input while a match is being handled or
 * an automatic search runs.
 */
using FenveFen;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiniGameMakeUp : MiniGame
{
    #region ROOM_VARIABLE
    /// <summary>
    /// Assigned in Awake and points at the most recently awakened instance.
    /// </summary>
    public static MiniGameMakeUp instance;

    [Header("Room")]
    [SerializeField] private FenveFen.Scenes m_NextScene = FenveFen.Scenes.Map;
    [SerializeField] private GameObject[] m_RoomGameObjects;
    [SerializeField] private SkeletonAnimation m_RoomCharacter;
    #endregion

    #region MIRROR_VARIABLE
    /// <summary>
    /// Stars needed to win; set to 5 in Awake and checked after each photo in TakePhotoCoroutine.
    /// </summary>
    private int maxCount;
    [Header("Mirror")]
    [SerializeField] private GameObject[] m_MirrorGameObjects;
    [SerializeField] private SkeletonAnimation m_MirrorCharacter;
    [SerializeField] private SkeletonAnimation m_Example;

    /// <summary>
    /// Name and index of the slot the player is changing; the index is the slot's position in
    /// m_MirrorPartsCount's enumeration, resolved through GetPartName.
    /// </summary>
    private string m_CurrentSlot;
    private int m_CurrentSlotIndex;
    /// <summary>
    /// Set after a match until NextSlot runs, and left set once the round is finished; ChangeItem
    /// and FindItem refuse input while it is true.
    /// </summary>
    private bool m_IsBusy;

    [SerializeField] private Transform m_SwipeZones;

    /// <summary>
    /// Per slot: variant count, the variant currently shown in the mirror (starts at 0), and the
    /// target variant; InitSkeletonSlots rebuilds all three each round.
    /// </summary>
    private Dictionary<string, int> m_MirrorPartsCount = new Dictionary<string, int>();
    private Dictionary<string, int> m_MirrorPartsCurrent = new Dictionary<string, int>();
    private Dictionary<string, int> m_MirrorPartsResult = new Dictionary<string, int>();
    private readonly Color m_SelectedColor = new Color(0.56f, 1, 0.56f, 0.5f);

    /// <summary>
    /// Skin names; Init reshuffles them each round and every skeleton uses element 0.
    /// </summary>
    private string[] m_CharacterAnimationsStates = new[] { "cat_girl", "dog_boy", "rhinoceros_girl" };
    #endregion

    [SerializeField] private SkeletonAnimation m_LeftDoor;

    [SerializeField] private AudioSource m_AudioStream;
    public bool isBusy
    {
        get { return m_IsBusy; }
    }

     /// <summary>
     /// True while LoopItems steps the slot automatically; manual ChangeItem calls return false
     /// meanwhile.
     /// </summary>
     private bool m_SearchItem;

    [SerializeField] private GameObject m_EasyButton;
    [SerializeField]
    [Header("Frame")]
    private GameObject m_FrameCanvas;
    [SerializeField] private SkeletonAnimation m_FrameCharacter;
    [SerializeField] private Animation m_FrameAnimation;
    [SerializeField] private SpriteRenderer m_Flashlight;

    [SerializeField] private Image m_PhotoBorder;
    [SerializeField] private Sprite m_BorderSprite;

    [SerializeField] private GameObject m_TutorialObject;

    [SerializeField] private GameObject m_ButtonForPhoto;
    [SerializeField] private ConfigurationMakeUp config;

    protected override void Awake()
    {
        base.Awake();

        instance = this;

        // Stars earned this session; each photo adds one.
        m_StarsCount = 0;
        maxCount = 5;

        if (GameSettings.IsEasyModeEnabled())
        {
            m_EasyButton.SetActive(true);
        }

        // Restores normal time so the scaled-time waits and tweens used here actually advance.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Time of the last input; ChekTutorial shows the hint after more than 3 seconds without an
    /// update.
    /// </summary>
    private float m_TimeLastTouch = 0.0f;
    private Vector3 m_StartPositionExample;
    private bool isStar;
    private bool isHideSmile;
    /// <summary>
    /// Slot indices still to play this round, in random order; NextSlot takes them from the front.
    /// </summary>
    private List<int> m_RandomListOfZoneForPlay;
    private int m_DefaultCoinsAmount = 25;
    /// <summary>
    /// Where the room character appears before walking in; InitCanvasSize replaces it per aspect
    /// ratio.
    /// </summary>
    private Vector3 m_StartPosition = new Vector3(-7.2f, -3.33f, 0);

    /// <summary>
    /// Hides the photo button and resets config, then sets m_TimeLastTouch one second ahead so the
    /// idle hint waits at least four seconds; clearing isPause lets ChekTutorial run again after
    /// the finished round paused it.
    /// </summary>
    public override void DoPhoto()
    {
        m_ButtonForPhoto.SetActive(false);
        config.ToStart();
        m_TimeLastTouch = Time.time + 1;
        isPause = false;
        StartCoroutine(TakePhotoCoroutine());
    }

    /// <summary>
    /// Starts a round. It shows the room, resets all four skeletons and the door, walks the
    /// character in from m_StartPosition and builds the slot queue. Start calls it, and so does
    /// every photo that doesn't end the game.
    /// </summary>
    public void Init()
    {
        m_FrameCanvas.SetActive(false);
        EnableRoom();

        m_CharacterAnimationsStates = Utils.Shuffle(m_CharacterAnimationsStates);

        m_LeftDoor.Initialize(false);

        m_RoomCharacter.Initialize(false);
        m_MirrorCharacter.Initialize(false);
        m_FrameCharacter.Initialize(false);

        m_Example.Initialize(false);

        OpenLeftDoor();
        AudioController.PlayStream(m_AudioStream, "hp-29", false);

        m_RoomCharacter.transform.position = m_StartPosition;
        m_RoomCharacter.skeleton.SetSkin(m_CharacterAnimationsStates[0]);
        m_RoomCharacter.state.SetAnimation(0, "WalkFast", true);

        // Must run before the attachments below, because it creates the random targets they read
        // from m_MirrorPartsResult.
        InitSkeletonSlots();
        m_MirrorCharacter.skeleton.SetSkin(m_CharacterAnimationsStates[0]);
        // All five slots start empty on the mirror; the loop below then fills the pre-solved ones
        // with their targets.
        m_MirrorCharacter.skeleton.SetAttachment("HeadC", null);
        m_MirrorCharacter.skeleton.SetAttachment("Glasses", null);
        m_MirrorCharacter.skeleton.SetAttachment("Mustache", null);
        m_MirrorCharacter.skeleton.SetAttachment("Beard", null);
        m_MirrorCharacter.skeleton.SetAttachment("Neck", null);
        m_MirrorCharacter.state.SetAnimation(0, "Idle", true);
        m_RandomListOfZoneForPlay = new List<int>();
        // Integer Random.Range excludes the upper bound, so two or three slots are pre-solved,
        // leaving three or two to play.
        int randomCountZones = Random.Range(2, 4);
        int randomIndexListZone = 0;
        for (int i = 0; i < 5; i++) {
            m_RandomListOfZoneForPlay.Add(i);
        }
        int maX = 5;
        // Draws without replacement: maX tracks the list length and each drawn entry is removed.
        // For example, from [0,1,2,3,4] a draw of 3 sets the fourth slot to its target and leaves
        // [0,1,2,4].
        for (int i = 0; i < randomCountZones; i++) {
           
            randomIndexListZone = Random.Range(0, maX);
            m_MirrorCharacter.skeleton.SetAttachment(GetPartName(m_RandomListOfZoneForPlay[randomIndexListZone]),
                m_MirrorPartsResult[GetPartName(m_RandomListOfZoneForPlay[randomIndexListZone])].ToString());
            // A pre-solved Beard with a target above 3 switches the mirror character to Idle2 and
            // sets isHideSmile, which steers InitCurrentSlot to the Happy2 and Sad2 animations.
            if (GetPartName(m_RandomListOfZoneForPlay[randomIndexListZone]) == "Beard" && m_MirrorPartsResult[GetPartName(m_RandomListOfZoneForPlay[randomIndexListZone])]>3)
            {
                isHideSmile = true;
                m_MirrorCharacter.state.SetAnimation(0, "Idle2", true);
            }
            m_RandomListOfZoneForPlay.RemoveAt(randomIndexListZone);
            maX--;
        }
      

        // The first remaining entry becomes the active slot and is removed, so the list holds only
        // the slots still to come.
        m_CurrentSlotIndex = m_RandomListOfZoneForPlay[0];
        m_CurrentSlot = GetPartName(m_CurrentSlotIndex);
        m_RandomListOfZoneForPlay.RemoveAt(0);
        SelectSwipeZone(m_CurrentSlotIndex);
        m_IsBusy = false;
        
        // The walk-in is a 3-second linear move; one second after arrival the mirror is built and
        // shown, and the tutorial overlay appears only while the Tutorial_Makeup key is absent.
        m_RoomCharacter.transform.DOMove(new Vector3(0.3f, -2.85f, 0), 3).SetEase(Ease.Linear).OnComplete(() =>
        {
            m_RoomCharacter.state.SetAnimation(0, "Idle", true);

            DOVirtual.DelayedCall(1, () =>
            {
                InitMirror();
                EnableMirror();

                if (!PlayerPrefs.HasKey("Tutorial_Makeup"))
                {
                    m_TutorialObject.SetActive(true);
                    DOVirtual.DelayedCall(3, () =>
                    {
                        m_TutorialObject.SetActive(false);
                        PlayerPrefs.SetInt("Tutorial_Makeup", 1);
                    });
                }
            });
        });
    }

    void Start()
    {

        // Idle callback: while the game is active it plays hp-37 if the current slot still shows
        // its initial variant 0, otherwise hp-38.
        AFKManager.instance.Init(() =>
        {
            if (MiniGame.isActive)
            {
                if (m_MirrorPartsCurrent[m_CurrentSlot] == 0)
                {
                    AudioController.PlayStream(m_AudioStream, LanguageAudio.GetSoundByName("hp-37", true), false);
                }
                else
                {
                    AudioController.PlayStream(m_AudioStream, LanguageAudio.GetSoundByName("hp-38", true), false);
                }
            }
        });

        // Captured before Init so InitMirror can tween the example back to this position each
        // round.
        m_StartPositionExample = m_Example.transform.localPosition;
       
        // Owning item 7 swaps the photo border sprite and size; TakePhotoCoroutine checks the same
        // item to pay 50 coins instead of 25.
        if (Player.instance.itemsDB[7].hasItem)
        {
            m_DefaultCoinsAmount = 50;
            m_PhotoBorder.sprite = m_BorderSprite;
            m_PhotoBorder.rectTransform.sizeDelta = new Vector2(662, 658);
        }


        // The timer is set before the round starts, but StartGame only launches GameTimer after
        // its four seconds of door animation.
        timer = timerDuration;
        InitTimer();
        Init();
        StartCoroutine(ChekTutorial());
        m_CountPills.text = Player.instance.pills.ToString();
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Polls every 0.5 s for as long as the object runs. When the game isn't paused and there has
    /// been no input for more than 3 s, it shows the hint for 2 s. Both timestamp updates restart
    /// the idle count, so the next hint comes no sooner than 3 s after the previous one disappears.
    /// </summary>
    private IEnumerator ChekTutorial()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!isPause && Time.time - m_TimeLastTouch > 3.0f)
            {
                m_TutorialObject.SetActive(true);
                m_TimeLastTouch = Time.time;
                yield return new WaitForSeconds(2.0f);
                m_TutorialObject.SetActive(false);
                m_TimeLastTouch = Time.time;
            }
        }
    }

    public void SetTimeLastTouch()
    {
        m_TimeLastTouch = Time.time;
       
    }

    /// <summary>
    /// Only the 9x16 and 16x9 types change m_StartPosition, and any other aspect keeps the current
    /// value; the change applies the next time Init places the character.
    /// </summary>
    public void InitCanvasSize()
    {
        if (AspectManager.currentAspectRatio.type == AspectManager.AspectRatio.AspectRatioType.Resolution_9x16)
        {
            m_StartPosition = new Vector3(-5.0f, -3.5f, 0);
        }
        else if (AspectManager.currentAspectRatio.type == AspectManager.AspectRatio.AspectRatioType.Resolution_16x9)
        {
            m_StartPosition = new Vector3(-7.2f, -3.3f, 0);
        }
    }

    /// <summary>
    /// Starts the automatic search only when no search is running, the game is active and no match
    /// is being handled.
    /// </summary>
    public void FindItem()
    {
        print("Search: " + m_SearchItem + "; isActive: " + MiniGame.isActive + "; isBusy: " + m_IsBusy);
        if (!m_SearchItem && MiniGame.isActive && !m_IsBusy)
        {
            m_SearchItem = true;
            StartCoroutine(LoopItems());
        }
    }

    /// <summary>
    /// Steps the current slot forward once per second, at most once per variant, passing isSearch
    /// so ChangeItem accepts the call despite m_SearchItem. For example, a slot at 2 with target 5
    /// matches on the third step; a match clears m_SearchItem and stops the loop.
    /// </summary>
    public IEnumerator LoopItems()
    {
        for (int i = 0; i < m_MirrorPartsCount[m_CurrentSlot]; i++)
        {
            if (ChangeItem(m_CurrentSlot, 1, true))
            {
                m_SearchItem = false;
                break;
            }
            yield return new WaitForSeconds(1.0f);
        }

    }

    /// <summary>
    /// Rebuilds the three slot dictionaries from scratch; GetPartName numbers the slots by
    /// enumerating m_MirrorPartsCount.
    /// </summary>
    private void InitSkeletonSlots()
    {
        m_MirrorPartsCount = new Dictionary<string, int>();
        m_MirrorPartsCurrent = new Dictionary<string, int>();
        m_MirrorPartsResult = new Dictionary<string, int>();

        m_MirrorPartsCount.Add("HeadC", 9);
        m_MirrorPartsCount.Add("Glasses", 4);
        m_MirrorPartsCount.Add("Mustache", 5);
        m_MirrorPartsCount.Add("Beard", 7);
        m_MirrorPartsCount.Add("Neck", 6);

        isHideSmile = false;

        foreach (var item in m_MirrorPartsCount)
        {
            m_MirrorPartsCurrent.Add(item.Key, 0);
            // Integer Random.Range excludes the maximum, so a target runs from 1 to count-1 (HeadC
            // gets 1 to 8, never 9), and a slot reset to 0 can never already match.
            m_MirrorPartsResult.Add(item.Key, Random.Range(1, item.Value));
        }
    }

    /// <summary>
    /// Returns the key at position id in m_MirrorPartsCount's enumeration, or null when id is
    /// outside the slot range.
    /// </summary>
    private string GetPartName(int id)
    {
       
        var counter = 0;
        foreach (var item in m_MirrorPartsCount)
        {
            if (counter == id)
            {
                return item.Key;
            }
            counter++;
            
        }
        return null;
    }

    /// <summary>
    /// Plays the shutter with a random voice line and a flash, then starts the star display with
    /// the count before it is incremented; after a 0.5 s wait it reveals the framed photo.
    /// </summary>
    private IEnumerator TakePhotoCoroutine()
    {
        AudioController.StopStream(m_AudioStream);
        AudioController.ReleaseStreams();
        AudioController.PlayStream(m_AudioStream, new[] { "CameraShutter", LanguageAudio.RandomSound("hp-39", "hp-40", "hp-41") }, 0, false);
        Flashlight();
        isStar = true;
        StartCoroutine(Star(m_StarsCount, isStar));

        m_StarsCount++;
        yield return new WaitForSeconds(0.5f);
        m_FrameAnimation.Play("FrameAnimation");

        m_FrameCanvas.SetActive(true);
        // Dresses the frame character in the round's skin with every slot's target attachment.
        foreach (var item in m_MirrorPartsResult)
        {
            m_FrameCharacter.skeleton.SetSkin(m_CharacterAnimationsStates[0]);
            m_FrameCharacter.skeleton.SetAttachment(item.Key, item.Value.ToString());
        }

        yield return new WaitForSeconds(2);

        if (Player.instance.itemsDB[7].hasItem)
        {
            AddCoins(50);
        }
        else
        {
            AddCoins(25);
        }
        

        yield return new WaitForSeconds(1);
        // The photo that brings the count to maxCount ends the game as a win and stops the timer;
        // otherwise Init starts a new round right away.
        if (m_StarsCount >= maxCount)
        {
            m_GameWin = true;
             setTimerStatus = false;
            StartCoroutine(EndGame());
        }
             else
             {
                 Init();
             }

    }
  
    /// <summary>
    /// Reads the stored best for the scene, creating it as 0 when absent, and copies that earlier
    /// best into Player. It then overwrites the best only when this session's stars are higher. The
    /// switch stores counts 0 to 5, and any other count leaves the stored value unchanged. For
    /// example, stored 2 with 4 earned saves 4, while stored 4 with 3 earned keeps 4.
    /// </summary>
    protected override void CalculateStars(string sceneName, int previousLevel)
    {
        int star = 0;
        if (PlayerPrefs.HasKey(sceneName))
        {
            star = PlayerPrefs.GetInt(sceneName);
        }
        else
        {
            PlayerPrefs.SetInt(sceneName, 0);
            star = 0;
        }
        Player.instance.numberStarsInLevel = PlayerPrefs.GetInt(sceneName);
        Player.instance.previousLevel = previousLevel;



        if (m_StarsCount > star)
        {
            switch (m_StarsCount)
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
    /// Snaps the overlay to opaque white, then fades its alpha to 0 over 0.6 s.
    /// </summary>
    public void Flashlight()
    {
        m_Flashlight.color = Color.white;
        m_Flashlight.DOColor(new Color(1, 1, 1, 0), 0.6f);
    }

    /// <summary>
    /// Uses the slot index as the child index under m_SwipeZones, shows that zone and tints it with
    /// the selection colour.
    /// </summary>
    private void SelectSwipeZone(int index)
    {
        m_SwipeZones.GetChild(index).gameObject.SetActive(true);
        m_SwipeZones.GetChild(index).GetComponent<Image>().color = m_SelectedColor;
    }
    private void UnselectSwipeZone(int index)
    {
        m_SwipeZones.GetChild(index).gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the old zone, pops the next queued slot, shows its zone and reopens input;
    /// InitCurrentSlot calls it 2 seconds after a match while the queue still has entries.
    /// </summary>
    private void NextSlot()
    {
        UnselectSwipeZone(m_CurrentSlotIndex);
        m_CurrentSlotIndex = m_RandomListOfZoneForPlay[0];
        m_RandomListOfZoneForPlay.RemoveAt(0);
        SelectSwipeZone(m_CurrentSlotIndex);
        m_CurrentSlot = GetPartName(m_CurrentSlotIndex);
        m_IsBusy = false;
    }

    /// <summary>
    /// Compares the current slot with its target after each change. On a match it blocks input,
    /// plays a happy animation, then either finishes the round when the queue is empty or advances
    /// after 2 s, and returns true. Otherwise it plays a sad animation, queues Idle 2 s later,
    /// plays a hint line and returns false.
    /// </summary>
    public bool InitCurrentSlot()
    {
        if (m_MirrorPartsCurrent[m_CurrentSlot] == m_MirrorPartsResult[m_CurrentSlot])
        {
            m_IsBusy = true;

            if (!isHideSmile)
            {
                // Index 3 showing a variant above 3 uses Happy2 and sets isHideSmile for the rest
                // of the round; every other case without isHideSmile uses Happy.
                if (m_CurrentSlotIndex >= 3)
                {
                    if (m_CurrentSlotIndex == 3 && m_MirrorPartsCurrent[m_CurrentSlot] >3)
                    {
                        m_MirrorCharacter.state.SetAnimation(0, "Happy2", false);

                        isHideSmile = true;
                    }
                    else
                    {
                        m_MirrorCharacter.state.SetAnimation(0, "Happy", false);
                    }
                }
                else
                {
                    m_MirrorCharacter.state.SetAnimation(0, "Happy", false);
                }
            }
            else
            {
                m_MirrorCharacter.state.SetAnimation(0, "Happy2", false);
            }
            

            // An empty queue means every slot matches: the voice lines are replaced,
            // config.ToFinish runs, the example is hidden and isPause stops the idle hint until
            // DoPhoto.
            if (m_RandomListOfZoneForPlay.Count == 0)
            {
                AudioController.StopStream(m_AudioStream);
                AudioController.ReleaseStreams();
                AudioController.PlayStream(m_AudioStream, new[] { LanguageAudio.RandomSound("hp-34", "hp-35", "hp-36") }, 0, false);
                UnselectSwipeZone(m_CurrentSlotIndex);
                config.ToFinish();
            
                m_Example.gameObject.SetActive(false);
                 isPause = true;
                m_TutorialObject.SetActive(false);
            }
            else
            {
                AudioController.ReleaseStreams();
                AudioController.PlayStream(m_AudioStream, new[] { LanguageAudio.RandomSound("hp-34", "hp-35", "hp-36"), "hp-37" }, 0, false);
                DOVirtual.DelayedCall(2, () =>
                {
                    NextSlot();
                });
            }
            return true;
        }
        // The failure animation follows the same rule, using Sad2 once isHideSmile is set or while
        // index 3 shows a variant above 3.
        if (!isHideSmile)
        {
            if (m_CurrentSlotIndex == 3 && m_MirrorPartsCurrent[m_CurrentSlot] > 3)
            {
                m_MirrorCharacter.state.SetAnimation(0, "Sad2", false);
            }
            else
            {
                m_MirrorCharacter.state.SetAnimation(0, "Sad", false);
            }
        }
        else
        {
            m_MirrorCharacter.state.SetAnimation(0, "Sad2", false);
        }
        m_MirrorCharacter.state.AddAnimation(0, "Idle", true, 2);

        AudioController.ReleaseStreams();
        AudioController.PlayStream(m_AudioStream, new[] { LanguageAudio.RandomSound("hp-30", "hp-31", "hp-32"), "hp-33" }, 0, false);
        return false;
    }

    /// <summary>
    /// Closes the door two seconds in; two seconds later it starts GameTimer and sets isActive,
    /// which FindItem and the idle callback check.
    /// </summary>
    protected override IEnumerator StartGame() {
        yield return new WaitForSeconds(2.0f);
        CloseLeftDoor();
        yield return new WaitForSeconds(2.0f);
        StartCoroutine(GameTimer());
        isActive = true;
    }

    /// <summary>
    /// Only a lost game plays hp-26 and waits for its length plus 0.5 s; after that it sets
    /// TutorialState to 3 when the Tutorial key is absent, calls chekMode and, 1.5 s later, RateMe.
    /// </summary>
    protected override IEnumerator EndGame() {
        if (!m_GameWin)
        {
            AudioController.PlaySound("hp-26");
            yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-26", true).length + 0.5f);
        }

        if (!PlayerPrefs.HasKey("Tutorial"))
        {
            PlayerPrefs.SetInt("TutorialState", 3);

        }
        chekMode();
        yield return new WaitForSeconds(1.5f);
        RateMe();
        
    }

    #region MIRROR_FUNCTIONS

    /// <summary>
    /// Dresses the example in the round's skin and targets, then grows it from scale 0.2 at a fixed
    /// local point back to its captured start position over one second.
    /// </summary>
    private void InitMirror()
    {
        m_Example.gameObject.SetActive(true);
        m_Example.skeleton.SetSkin(m_CharacterAnimationsStates[0]);
        m_Example.skeleton.SetAttachment("HeadC", m_MirrorPartsResult["HeadC"].ToString());
        m_Example.skeleton.SetAttachment("Glasses", m_MirrorPartsResult["Glasses"].ToString());
        m_Example.skeleton.SetAttachment("Mustache", m_MirrorPartsResult["Mustache"].ToString());
        m_Example.skeleton.SetAttachment("Beard", m_MirrorPartsResult["Beard"].ToString());
        // A Beard target above 3 switches both the example and the frame character to Idle2,
        // matching the Idle2 choice in Init.
        if (m_MirrorPartsResult["Beard"] > 3)
        {
            m_Example.state.SetAnimation(0, "Idle2", true);
            m_FrameCharacter.state.SetAnimation(0, "Idle2", true);
        }
        else
        {
            m_Example.state.SetAnimation(0, "Idle", true);
            m_FrameCharacter.state.SetAnimation(0, "Idle", true);
        }
        m_Example.skeleton.SetAttachment("Neck", m_MirrorPartsResult["Neck"].ToString());

        m_Example.transform.localPosition = new Vector3(1.83f, 0.25f, 0f);
        m_Example.transform.localScale = new Vector3(0.2f, 0.2f, 1);

        m_Example.transform.DOMove(m_StartPositionExample, 1);
        m_Example.transform.DOScale(1, 1);
    }

    /// <summary>
    /// Handles a swipe on a slot. Every call refreshes idle tracking and plays the select sound,
    /// even when it is rejected. It returns false for a manual call during a search, while busy,
    /// for a slot that isn't current, or for a direction other than ±1. Otherwise it steps with
    /// wraparound and returns InitCurrentSlot's verdict.
    /// </summary>
    public bool ChangeItem(string slot, int direction, bool isSearch = false)
    {
        SetTimeLastTouch();
        
        AudioController.PlaySound("makeup_select");
        AFKManager.instance.InitAFKTimer();
        if (m_SearchItem && !isSearch)
        {
            return false;
        }

        if (m_IsBusy)
        {
          
            return false;
        }

        if (m_CurrentSlot == slot)
        {
            // Backward steps wrap below 1 to the last variant; for example, HeadC with 9 variants
            // goes from 1, or from the initial 0, to 9.
            if (direction == -1)
            {
                if (m_MirrorPartsCurrent[m_CurrentSlot] + direction >= 1)
                {
                    m_MirrorPartsCurrent[m_CurrentSlot] += direction;
                }
                else
                {
                    m_MirrorPartsCurrent[m_CurrentSlot] = m_MirrorPartsCount[m_CurrentSlot];
                }
                m_MirrorCharacter.skeleton.SetAttachment(m_CurrentSlot, m_MirrorPartsCurrent[m_CurrentSlot].ToString());

                return InitCurrentSlot();
            }
            else if (direction == 1)
            {
                // Forward steps wrap past the last variant to 1; for example, Neck with 6 variants
                // goes from 6 to 1, and from the initial 0 to 1.
                if (m_MirrorPartsCurrent[m_CurrentSlot] + direction <= m_MirrorPartsCount[m_CurrentSlot])
                {
                    m_MirrorPartsCurrent[m_CurrentSlot] += direction;
                    m_MirrorCharacter.skeleton.SetAttachment(m_CurrentSlot, m_MirrorPartsCurrent[m_CurrentSlot].ToString());
                }
                else
                {
                    m_MirrorPartsCurrent[m_CurrentSlot] = 1;
                }
                m_MirrorCharacter.skeleton.SetAttachment(m_CurrentSlot, m_MirrorPartsCurrent[m_CurrentSlot].ToString());
                return InitCurrentSlot();
            }
        }

        return false;
    }

    /// <summary>
    /// Switches to the mirror view: moves the small banner to bottom-left when it isn't there and
    /// shows it, swaps room objects for mirror objects, and displays the current slot's variant,
    /// which is 0 at the start of a round.
    /// </summary>
    [ContextMenu("Enable Mirror")]
    private void EnableMirror()
    {
        AdsInterop.AdPosition desPos = AdsInterop.AdPosition.Bottom_Left;
        if (ManagerGoogle.Instance.GetAdPos() != desPos)
        {
            ManagerGoogle.Instance.RefreshSmallBanner(AdsInterop.AdPosition.Bottom_Left, AdsInterop.AdSize.Standard_banner_320x50);
        }
        ManagerGoogle.Instance.ShowSmallBanner(false);

        for (int i = 0; i < m_RoomGameObjects.Length; i++)
        {
            m_RoomGameObjects[i].SetActive(false);
        }

        for (int i = 0; i < m_MirrorGameObjects.Length; i++)
        {
            m_MirrorGameObjects[i].SetActive(true);
        }
        m_MirrorCharacter.skeleton.SetAttachment(m_CurrentSlot, m_MirrorPartsCurrent[m_CurrentSlot].ToString());
    }

    /// <summary>
    /// Reverse of EnableMirror: hides the banner and swaps mirror objects for room objects.
    /// </summary>
    [ContextMenu("Enable Room")]
    private void EnableRoom()
    {
        ManagerGoogle.Instance.HideSmallBanner(true);

        for (int i = 0; i < m_MirrorGameObjects.Length; i++)
        {
            m_MirrorGameObjects[i].SetActive(false);
        }

        for (int i = 0; i < m_RoomGameObjects.Length; i++)
        {
            m_RoomGameObjects[i].SetActive(true);
        }
    }
    #endregion

    public void OpenLeftDoor()
    {
        m_LeftDoor.state.SetAnimation(0, "Open", false);
    }

    public void CloseLeftDoor()
    {
        m_LeftDoor.state.SetAnimation(0, "Close", false);
    }

    /// <summary>
    /// Repeats the tail of Init's walk-in: the character goes idle, and after 1 s the mirror is
    /// built and shown, with the first-play tutorial.
    /// </summary>
    private void ShowMirrorDelayed()
    {
        

        m_RoomCharacter.state.SetAnimation(0, "Idle", true);


        DOVirtual.DelayedCall(1, () =>
        {
            InitMirror();
            EnableMirror();

            if (!PlayerPrefs.HasKey("Tutorial_Makeup"))
            {
                m_TutorialObject.SetActive(true);
                DOVirtual.DelayedCall(3, () =>
                {
                    m_TutorialObject.SetActive(false);
                    PlayerPrefs.SetInt("Tutorial_Makeup", 1);
                });
            }
        });
    }
}
