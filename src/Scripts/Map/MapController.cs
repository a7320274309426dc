/*
 * Drives the map scene. At startup it reads each room's star count and unlock flags from
 * PlayerPrefs, lights that room's five star icons, reveals unlocked rooms and highlights the next
 * locked one. Start builds per-room lookup arrays from the child objects of the room and star
 * objects. EasyMode then picks the normal or easy-mode key set and calls CalculateStar and Unlock,
 * which rely on those arrays and on CountPassedLevels. In easy mode with saved progress below 11,
 * the buttons are disabled and a voice line plays before that room's scene loads on its own.
 * Public UnLocked* and Load* methods open rooms and switch scenes, and FixedUpdate plays a
 * reminder sound once 30 seconds pass without a timer reset.
 */
using UnityEngine;
using System.Collections.Generic;
using FenveFen;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using System.Collections;


public class MapController : MonoBehaviour
{
    /// <summary>
    /// Seconds of idle time, compared against Time.time, after which FixedUpdate plays the reminder
    /// sound.
    /// </summary>
    private const int AFK_DURATION = 30;
    /// <summary>
    /// The three objects that make up one star icon: a flash effect, the lit image and the unlit
    /// background. Lighting a star means showing active and hiding background.
    /// </summary>
    private struct Stars
    {
        public GameObject flesh;
        public GameObject active;
        public GameObject background;
    }
    /// <summary>
    /// Holds the five star icons of one room; m_MapLevelStars keeps one of these per room, indexed
    /// like m_RoomsSelect.
    /// </summary>
    private struct StarsArray
    {
        public Stars[] stars;
    }

    /// <summary>
    /// Shared flag that other code can read. The easy-mode completion branch clears it while a
    /// voice line plays and sets it again afterwards.
    /// </summary>
    public static bool isMapActive;
    [SerializeField]
    GameObject[] m_RoomsSelect;
    /// <summary>
    /// The per-room arrays below are filled in Start by child name, so every index matches the same
    /// index in m_RoomsSelect.
    /// </summary>
    SkeletonAnimation[] m_RoomFlesh;
    SkeletonAnimation[] m_RoomLock;
    GameObject[] m_Sprite;
    /// <summary>
    /// Rooms without a "Locked" child keep null here and in m_RoomLock.
    /// </summary>
    Transform[] m_Locked;
    [SerializeField]
    GameObject m_Particle;
    [SerializeField]
    GameObject m_UIObjects;
    [SerializeField]
    MapObject[] m_MapObjects;
    /// <summary>
    /// Index of the map object whose panel is open; OpenPanel compares requests against it.
    /// </summary>
    int m_PanelID;
    [SerializeField]
    GameObject m_MapObjectItemPrefab;
    /// <summary>
    /// Time.time of the last InitAFKTimer call, the start of the idle interval.
    /// </summary>
    float m_TimerAFK;
    /// <summary>
    /// Set in Awake so other scripts can reach the active controller.
    /// </summary>
    public static MapController instance = null;
    public static bool nextSceneInited;


    public GameObject mapObjectItemPrefab
    {
        get
        {
            return m_MapObjectItemPrefab;
        }
    }    


    void Awake()
    {
        // Reset on every scene load, so the static values left by the previous map instance are
        // replaced.
        instance = this;
        nextSceneInited = false;

        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.Save();

        if (!PlayerPrefs.HasKey("Tutorial"))
        {
            isMapActive = false;
            m_UIObjects.SetActive(false);
            Transform m_Parent = m_UIObjects.transform.parent;
            m_Parent.DOScale(new Vector3(2.2f, 2.2f, 2.2f), 10);
            m_Parent.DOLocalMove(new Vector3(0, -232, 0), 10);

            AudioController.PlaySound("hp-2");

            DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-2").length, delegate ()
            {
                FenveFen.SceneLoader.Instance.SwitchToScene(FenveFen.Scenes.Map,
                                    FenveFen.SceneLoader.TransitionMethod.Default);
            });
        }
        else
        {
            isMapActive = true;
        }
        // Each map object receives its own index, which is the id it can later pass to OpenPanel.
        for (int i = 0; i < m_MapObjects.Length; i++)
        {
            m_MapObjects[i].Init(i);
        }

        Player.instance.isRandomLevel = false;
        // Restores normal game speed in case a previous scene left time scaled or paused.
        Time.timeScale = 1;
        // Starts the idle interval so the first reminder comes 30 seconds after the scene opens.
        InitAFKTimer();
    }

    // Use this for initialization    
    void Start()
    {
        // All per-room arrays are sized from m_RoomsSelect. m_RoomsStar must have at least as many
        // entries, each with children star1 through star5.
        m_MapLevelStars = new StarsArray[m_RoomsSelect.Length];

        m_RoomFlesh = new SkeletonAnimation[m_RoomsSelect.Length];
        m_RoomLock = new SkeletonAnimation[m_RoomsSelect.Length];
        m_Sprite = new GameObject[m_RoomsSelect.Length];
        m_Locked = new Transform[m_RoomsSelect.Length];

        for (int i = 0; i < m_RoomsSelect.Length; i++)
        {
            // A room's lock visuals are looked up only when it has a "Locked" child, so LockButton
            // and the unlock code check or assume that child per room.
            m_Locked[i] = m_RoomsSelect[i].transform.Find("Locked");
            if (m_Locked[i] != null)
                m_RoomLock[i] = m_Locked[i].Find("zamok").GetComponent<SkeletonAnimation>();
            m_Sprite[i] = m_RoomsSelect[i].transform.Find("Sprite").gameObject;
            m_RoomFlesh[i] = m_RoomsSelect[i].transform.Find("flesh").GetComponent<SkeletonAnimation>();
            // Room highlights start hidden; CalculateStar turns one on for the next room to
            // unlock.
            m_RoomFlesh[i].gameObject.SetActive(false);

            m_MapLevelStars[i].stars = new Stars[5];
            for (int j = 0; j < m_MapLevelStars[i].stars.Length; j++)
            {
                // Star children are named from 1 ("star1".."star5") while the array is indexed
                // from 0, hence j + 1.
                m_MapLevelStars[i].stars[j].active = m_RoomsStar[i].transform.FindChild("star" + (j + 1).ToString()).Find("active").gameObject;
                m_MapLevelStars[i].stars[j].background = m_RoomsStar[i].transform.FindChild("star" + (j + 1).ToString()).Find("background").gameObject;
                m_MapLevelStars[i].stars[j].flesh = m_RoomsStar[i].transform.FindChild("star" + (j + 1).ToString()).Find("Flesh").gameObject;
            }
        }

        // The total is cleared because CalculateStar adds each room's stars to it; without this
        // the count would grow on every map visit.
        Player.instance.stars = 0;
        // Kills every running tween, including any started before this point, so the delayed calls
        // EasyMode creates next are the only ones left running.
        DOTween.KillAll();
        m_TextCoins.text = Player.instance.coins.ToString();
        m_TextPills.text = Player.instance.pills.ToString();
        // Must run after the arrays above are built and the star total is cleared, and before the
        // star text is set, because it fills Player.instance.stars.
        EasyMode();
        m_TextStars.text = Player.instance.stars.ToString();
    }

    /// <summary>
    /// Reads the saved star count for each room (0 when the key is missing), adds it to the
    /// player's total, and counts rooms with at least one star in CountPassedLevels. starKeyName
    /// must have an entry for every index of roomStar.
    /// </summary>
    private void CalculateStar(string[] starKeyName, GameObject[] roomStar)
    {
        int star = 0;
        CountPassedLevels = 0;
        for (int i = 0; i < roomStar.Length; i++)
        {
            if (PlayerPrefs.HasKey(starKeyName[i]))
            {
                star = PlayerPrefs.GetInt(starKeyName[i]);
            }
            else
            {
                star = 0;
            }
            if (star > 0)
            {
                CountPassedLevels++;
            }
            else if (PlayerPrefs.GetInt("BuyWedding") == 2 && i == 3)
            {
                if (PlayerPrefs.GetInt("easy_mode") == 1)
                {
                    if (PlayerPrefs.GetInt("Unlock_WeddingEasyMode") == 1)
                    {
                        CountPassedLevels++;
                    }
                }
                else
                {
                    if (PlayerPrefs.GetInt("Unlock_Wedding") == 1 && i == 3)
                    {
                        CountPassedLevels++;
                    }
                }
            }
            Player.instance.stars += star;
            // The room the player just returned from gets the animated display, so newly earned
            // stars flash in; every other room is lit at once.
            if (i == Player.instance.previousLevel)
            {
                chekStarsFlash(m_MapLevelStars[i], star);
            }
            else
            {
                chekStars(m_MapLevelStars[i], star);
            }
        }

        #region Animation
        // CountPassedLevels is also the index of the next room to unlock. For example, with stars
        // in rooms 0 to 4 the count is 5, so room 5's lock blinks and its highlight animates.
        // Counts 0 to 2 and 11 highlight nothing, and m_RoomLock must be set for indices 3 to 10.
        if (CountPassedLevels > 2 && CountPassedLevels < 11)
        {
            m_RoomLock[CountPassedLevels].state.SetAnimation(0, "Blink", true);
            m_RoomsSelect[CountPassedLevels].transform.Find("Locked").Find("zamok").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "Blink", true);
            m_RoomFlesh[CountPassedLevels].gameObject.SetActive(true);
            m_RoomFlesh[CountPassedLevels].state.SetAnimation(0, "animation", true);
        }

        #endregion
    }

    /// <summary>
    /// Key i belongs to room i + 3, so the eight keys cover rooms 3 to 10. A room is shown as open
    /// only when its key is stored as exactly 1.
    /// </summary>
    private void Unlock(string[] unlockeKey)
    {
        for (int i = 0; i < unlockeKey.Length; i++)
        {
            if (PlayerPrefs.HasKey(unlockeKey[i]) && PlayerPrefs.GetInt(unlockeKey[i]) == 1)
            {
                Unlock(i + 3);
            }
        }
    }

    /// <summary>
    /// Shows the room's open sprite and hides its lock object, with no animation and no save.
    /// </summary>
    private void Unlock(int room)
    {
        m_Sprite[room].SetActive(true);
        m_Locked[room].gameObject.SetActive(false);
    }

    /// <summary>
    /// Marks every easy-mode room as unlocked and stores progress 11, the value EasyMode treats as
    /// finished.
    /// </summary>
    private void UnlockAllOnEasyMode()
    {
        for (int i = 0; i < m_UnlokeKeyNameEasyMode.Length; i++)
        {
            PlayerPrefs.SetInt(m_UnlokeKeyNameEasyMode[i], 1);
        }
        PlayerPrefs.SetInt("currentLevelEasyMode", 11);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Does nothing when the easy_mode key is absent. A value of 1 selects the easy-mode key sets;
    /// any other stored value selects the normal sets.
    /// </summary>
    private void EasyMode()
    {
        if (PlayerPrefs.HasKey("easy_mode"))
        {
            if (PlayerPrefs.GetInt("easy_mode") == 1)
            {
                CalculateStar(m_StarKeyNameEasyMode, m_RoomsStar);
                Unlock(m_UnlokeKeyNameEasyMode);
                // currentLevelEasyMode is the index of the room to play next. Below 11 the map
                // runs a scripted sequence: buttons are disabled, a voice line plays, and that
                // room's scene loads after the clip length plus a short gap.
                if (PlayerPrefs.HasKey("currentLevelEasyMode"))
                {
                    if (PlayerPrefs.GetInt("currentLevelEasyMode") < 11)
                    {
                        LockButton();
                        switch (PlayerPrefs.GetInt("currentLevelEasyMode"))
                        {
                            case 0:
                                AudioController.PlaySound("hp-85");
                                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-85").length + 1, delegate () { LoadMakeup(); });
                                break;

                            case 1:
                                AudioController.PlaySound("hp-86");
                                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-86").length + 1.3f, delegate () { LoadHotel(); });
                                break;

                            case 2:
                                AudioController.PlaySound("hp-87");
                                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-87").length + 1.3f, delegate () { LoadWardrobe(); });
                                break;

                            // From room 3 on, the room's lock first plays its opening animation;
                            // the unlock-key index is the room number minus 3.
                            case 3:
                                StartCoroutine(UnlockEasyMode(3, 0));
                                AudioController.PlaySound("hp-88");
                                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-88").length + 1.3f, delegate () { LoadWedding(); });
                                break;

                            case 4:
                                StartCoroutine(UnlockEasyMode(4, 1));
                                AudioController.PlaySound("hp-89");
                                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-89").length + 1.3f, delegate () { LoadTintamarresque(); });
                                break;

                            case 5:
                                StartCoroutine(UnlockEasyMode(5, 2));
                                AudioController.PlaySound("hp-90");
                                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-90").length + 1.3f, delegate () { LoadGhetto(); });
                                break;

                            case 6:
                                StartCoroutine(UnlockEasyMode(6, 3));
                                AudioController.PlaySound("hp-91");
                                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-91").length + 1.3f, delegate () { LoadCabinetWardrobe(); });
                                break;

                            case 7:
                                StartCoroutine(UnlockEasyMode(7, 4));
                                AudioController.PlaySound("hp-92");
                                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-92").length + 1.3f, delegate () { LoadCastle(); });
                                break;

                            case 8:
                                StartCoroutine(UnlockEasyMode(8, 5));
                                AudioController.PlaySound("hp-93");
                                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-93").length + 1.3f, delegate () { LoadRandomize(); });
                                break;

                            case 9:
                                StartCoroutine(UnlockEasyMode(9, 6));
                                AudioController.PlaySound("hp-94");
                                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-94").length + 1.3f, delegate () { LoadObservatory(); });
                                break;

                            case 10:
                                StartCoroutine(UnlockEasyMode(10, 7));
                                AudioController.PlaySound("hp-95");
                                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-95").length + 1.3f, delegate () { LoadAlbum(); });
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // At progress 11 or more, the map stays inactive until the completion
                        // voice line ends, plus half a second.
                        isMapActive = false;
                        AudioController.PlaySound("hp-84");
                        DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-84").length + 0.5f, delegate () { isMapActive = true; });
                    }
                }
            }
            else
            {
                // In normal mode two voice lines play back to back: the second starts after the
                // first clip's length.
                AudioController.PlaySound("hp-83");
                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-83").length, delegate () { AudioController.PlaySound("hp-84"); });
                CalculateStar(m_StarKeyName, m_RoomsStar);
                Unlock(m_UnlokeKeyName);
            }
        }
    }

    /// <summary>
    /// Disables the Button components on every room's sprite and on any lock object, so nothing on
    /// the map can be picked while the scripted easy-mode sequence runs.
    /// </summary>
    private void LockButton()
    {
        for (int i = 0; i < m_RoomsSelect.Length; i++)
        {
            m_Sprite[i].GetComponent<Button>().enabled = false;
            if (m_Locked[i] != null)
                m_Locked[i].GetComponent<Button>().enabled = false;
        }
    }

    /// <summary>
    /// Waits 0.5 seconds plus pause, shows the flash, lights the star 0.1 seconds later, then hides
    /// the flash after one more second. The loop body runs once because isPlay is cleared inside
    /// it.
    /// </summary>
    IEnumerator Star(Stars _star, bool isPlay, float pause)
    {
        yield return new WaitForSeconds(.5f);
        yield return new WaitForSeconds(pause);
        _star.flesh.SetActive(true);
        while (isPlay)
        {
            yield return new WaitForSeconds(.1f);
            _star.background.SetActive(false);
            _star.active.SetActive(true);
            isPlay = false;
        }
        yield return new WaitForSeconds(1f);
        _star.flesh.SetActive(false);
    }
    /// <summary>
    /// Stars the player already held before the last level, per Player.instance.numberStarsInLevel,
    /// are lit at once; only newly earned ones animate, each 0.5 seconds after the previous one.
    /// Example: count 4 with 2 held lights stars 1 and 2 at once and flashes star 3 at 0.5 s and
    /// star 4 at 1.0 s.
    /// </summary>
    private void chekStarsFlash(StarsArray _stars, int count)
    {
        float pause = 0;
        if (count >= 1)
        {
            if (Player.instance.numberStarsInLevel >= 1)
            {
                _stars.stars[0].active.SetActive(true);
                _stars.stars[0].background.SetActive(false);
            }
            else
            {
                StartCoroutine(Star(_stars.stars[0], true, pause));
                pause += 0.5f;
            }
        }
        if (count >= 2)
        {
            if (Player.instance.numberStarsInLevel >= 2)
            {
                _stars.stars[1].active.SetActive(true);
                _stars.stars[1].background.SetActive(false);
            }
            else
            {
                StartCoroutine(Star(_stars.stars[1], true, pause));
                pause += 0.5f;
            }
        }
        if (count >= 3)
        {
            if (Player.instance.numberStarsInLevel >= 3)
            {
                _stars.stars[2].active.SetActive(true);
                _stars.stars[2].background.SetActive(false);
            }
            else
            {
                StartCoroutine(Star(_stars.stars[2], true, pause));
                pause += 0.5f;
            }
        }
        if (count >= 4)
        {
            if (Player.instance.numberStarsInLevel >= 4)
            {
                _stars.stars[3].active.SetActive(true);
                _stars.stars[3].background.SetActive(false);
            }
            else
            {
                StartCoroutine(Star(_stars.stars[3], true, pause));
                pause += 0.5f;
            }
        }
        if (count >= 5)
        {
            if (Player.instance.numberStarsInLevel >= 5)
            {
                _stars.stars[4].active.SetActive(true);
                _stars.stars[4].background.SetActive(false);
            }
            else
            {
                StartCoroutine(Star(_stars.stars[4], true, pause));
                pause += 0.5f;
            }
        }
    }

    /// <summary>
    /// Lights the first count stars at once; a count of 0 leaves all five unlit, and counts above 5
    /// light all five.
    /// </summary>
    private void chekStars(StarsArray _stars, int count)
    {
        if (count >= 1)
        {
            _stars.stars[0].active.SetActive(true);
            _stars.stars[0].background.SetActive(false);
        }
        if (count >= 2)
        {
            _stars.stars[1].active.SetActive(true);
            _stars.stars[1].background.SetActive(false);
        }
        if (count >= 3)
        {
            _stars.stars[2].active.SetActive(true);
            _stars.stars[2].background.SetActive(false);
        }
        if (count >= 4)
        {
            _stars.stars[3].active.SetActive(true);
            _stars.stars[3].background.SetActive(false);
        }
        if (count >= 5)
        {
            _stars.stars[4].active.SetActive(true);
            _stars.stars[4].background.SetActive(false);
        }
    }


    /// <summary>
    /// Each public unlock maps a room index to its unlock-key index, which is the room minus 3, and
    /// runs the passed-level check in Unlock(int, int).
    /// </summary>
    public void UnLockedWedding()
    {
        StartCoroutine(Unlock(3, 0));
    }

    public void UnLockedTintamarresque()
    {
        StartCoroutine(Unlock(4, 1));
    }

    public void UnLockedGhetto()
    {
        StartCoroutine(Unlock(5, 2));
    }

    public void UnLockedCabinetWardrobe()
    {
        StartCoroutine(Unlock(6, 3));
    }

    public void UnLockedCastle()
    {
        StartCoroutine(Unlock(7, 4));
    }

    public void UnLockedRandomize()
    {
        StartCoroutine(Unlock(8, 5));
    }

    public void UnLockedObservatory()
    {
        StartCoroutine(Unlock(9, 6));
    }

    public void UnLockedAlbum()
    {
        StartCoroutine(Unlock(10, 7));
    }

    /// <summary>
    /// Forces the locked look first, so the opening animation plays even if the room was shown
    /// open. Then it saves the easy-mode key and reveals the room after the 1.9 second animation.
    /// Unlike Unlock(int, int), it does not check passed levels.
    /// </summary>
    IEnumerator UnlockEasyMode(int room, int value)
    {
        m_Sprite[room].SetActive(false);
        m_Locked[room].gameObject.SetActive(true);
        PlayerPrefs.SetInt(m_UnlokeKeyNameEasyMode[value], 1);
        PlayerPrefs.Save();
        m_Locked[room].GetComponent<Button>().enabled = false;
        m_RoomLock[room].state.SetAnimation(0, "Opening", false);
        yield return new WaitForSeconds(1.9f);
        m_Sprite[room].SetActive(true);
        m_Locked[room].gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the room only when enough rooms are passed: m_ListPassedLevels[value] equals value +
    /// 3, which is the room index. For example, UnLockedGhetto calls (5, 2) and needs
    /// CountPassedLevels of at least 5; otherwise nothing is saved or shown.
    /// </summary>
    IEnumerator Unlock(int room, int value)
    {
        if (CountPassedLevels >= m_ListPassedLevels[value])
        {
            PlayerPrefs.SetInt(m_UnlokeKeyName[value], 1);
            PlayerPrefs.Save();
            // The lock button is disabled before the animation so it cannot be pressed again while
            // the room opens.
            m_Locked[room].GetComponent<Button>().enabled = false;
            m_RoomLock[room].state.SetAnimation(0, "Opening", false);
            yield return new WaitForSeconds(1.9f);
            m_Sprite[room].SetActive(true);
            m_Locked[room].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Gives the particle effect one second to play before switching scenes; the loop body runs
    /// once.
    /// </summary>
    IEnumerator LoadScene(Scenes targetScene)
    {
        bool f = true;
        while (f)
        {
            yield return new WaitForSeconds(1);
            f = false;
        }
        FenveFen.SceneLoader.Instance.SwitchToScene(targetScene,
                                     FenveFen.SceneLoader.TransitionMethod.Default);
    }

    void FixedUpdate()
    {
        // Once 30 seconds pass since the last InitAFKTimer call, the reminder plays and the
        // interval restarts, so it repeats every 30 seconds while nothing resets the timer.
        if (Time.time >= m_TimerAFK + AFK_DURATION)
        {
            AudioController.PlaySound("hp-47");
            InitAFKTimer();
        }
    }

    /// <summary>
    /// When a panel id is recorded and a different one is requested, closes the recorded panel and
    /// records the new id. A request for the open id, or while the id is -1, changes nothing.
    /// </summary>
    public void OpenPanel(int id)
    {
        if (m_PanelID != -1 && m_PanelID != id)
        {
            m_MapObjects[m_PanelID].DisablePanel();
            m_PanelID = id;
        }
    }

    public void InitAFKTimer()
    {
        m_TimerAFK = Time.time;
    }
    #region Button
    /// <summary>
    /// A single particle object is shared by all rooms; it is moved under the parent of the room's
    /// star object, centered there and activated.
    /// </summary>
    void PlayParticle(int index)
    {
        m_Particle.transform.SetParent(m_RoomsStar[index].transform.parent);
        m_Particle.transform.localPosition = Vector3.zero;
        m_Particle.SetActive(true);
    }

    public void LoadAlbum()
    {
        // Rooms 3 to 10 hide their highlight before loading. Rooms 0 to 2 never get a highlight
        // from CalculateStar, so their loaders skip this step.
        m_RoomFlesh[10].gameObject.SetActive(false);
        PlayParticle(10);
        StartCoroutine(LoadScene(Scenes.MiniGameCabinetAlbum));
    }

    public void LoadObservatory()
    {
        m_RoomFlesh[9].gameObject.SetActive(false);
        PlayParticle(9);
        StartCoroutine(LoadScene(Scenes.MiniGameMapObservatory));
    }

    public void LoadRandomize()
    {
        m_RoomFlesh[8].gameObject.SetActive(false);
        PlayParticle(8);
        StartCoroutine(LoadScene(Scenes.MiniGameRoulette));
    }

    public void LoadCastle()
    {
        m_RoomFlesh[7].gameObject.SetActive(false);
        PlayParticle(7);
        StartCoroutine(LoadScene(Scenes.MiniGameMapCastle));
    }

    public void LoadCabinetWardrobe()
    {
        m_RoomFlesh[6].gameObject.SetActive(false);
        PlayParticle(6);
        StartCoroutine(LoadScene(Scenes.MiniGameLombard));
    }

    public void LoadGhetto()
    {
        m_RoomFlesh[5].gameObject.SetActive(false);
        PlayParticle(5);
        StartCoroutine(LoadScene(Scenes.MiniGameMapGhetto));
    }

    public void LoadTintamarresque()
    {
        m_RoomFlesh[4].gameObject.SetActive(false);
        PlayParticle(4);
        StartCoroutine(LoadScene(Scenes.MiniGameTintamarresque));
    }

    public void LoadWedding()
    {
        m_RoomFlesh[3].gameObject.SetActive(false);
        PlayParticle(3);
        StartCoroutine(LoadScene(Scenes.MiniGameMapWedding));
    }

    public void LoadWardrobe()
    {
        PlayParticle(2);
        StartCoroutine(LoadScene(Scenes.MiniGameWardrobe));
    }

    public void LoadHotel()
    {
        PlayParticle(1);
        StartCoroutine(LoadScene(Scenes.MiniGameMapHotel));
    }

    public void LoadMakeup()
    {
        PlayParticle(0);
        StartCoroutine(LoadScene(Scenes.MiniGameMakeUp));
    }
    #endregion


    //Gameplay
    int CountPassedLevels;

    [SerializeField]
    GameObject[] m_RoomsStar;

    /// <summary>
    /// One star key per room, in the same order as m_RoomsSelect and m_RoomsStar (index 0 to 10).
    /// </summary>
    string[] m_StarKeyName = new string[11] {"Star_MakeUp", "Star_Hotel", "Star_Wardrobe", "Star_Wedding",
        "Star_Tintamarresque", "Star_Ghetto", "Star_CabinetWardrob", "Star_Castle", "Star_Randomize", "Star_Observatory", "Star_Album"};
    string[] m_StarKeyNameEasyMode = new string[11]{"Star_MakeUpEasyMode", "Star_HotelEasyMode", "Star_WardrobeEasyMode", "Star_WeddingEasyMode",
        "Star_TintamarresqueEasyMode", "Star_GhettoEasyMode", "Star_CabinetWardrobEasyMode", "Star_CastleEasyMode", "Star_RandomizeEasyMode", "Star_ObservatoryEasyMode", "Star_AlbumEasyMode"};
    /// <summary>
    /// Unlock keys for rooms 3 to 10 only; the first three rooms have no unlock key.
    /// </summary>
    string[] m_UnlokeKeyName = new string[8] {"Unlock_Wedding", "Unlock_Tintamarresque", "Unlock_Ghetto", "Unlock_CabinetWardrob", "Unlock_Castle",
        "Unlock_Randomize", "Unlock_Observatory", "Unlock_Album"};
    string[] m_UnlokeKeyNameEasyMode = new string[8] { "Unlock_WeddingEasyMode", "Unlock_TintamarresqueEasyMode", "Unlock_GhettoEasyMode", "Unlock_CabinetWardrobEasyMode", "Unlock_CastleEasyMode",
        "Unlock_RandomizeEasyMode", "Unlock_ObservatoryEasyMode", "Unlock_AlbumEasyMode"};
    int[] m_CountStarsForUnlock = new int[8] { 10, 16, 20, 24, 28, 32, 36, 40};
    /// <summary>
    /// Rooms that must be passed before the room at the same key index (room = index + 3) can open.
    /// </summary>
    int[] m_ListPassedLevels = new int[8] { 3, 4, 5, 6, 7, 8, 9, 10 };

    [SerializeField]
    Text m_TextStars;
    [SerializeField]
    Text m_TextCoins;
    [SerializeField]
    Text m_TextPills;

    /// <summary>
    /// Per-room star icon references, filled in Start and read by CalculateStar.
    /// </summary>
    StarsArray[] m_MapLevelStars;
}
