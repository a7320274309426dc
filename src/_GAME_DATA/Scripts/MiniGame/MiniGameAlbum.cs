/*
 * Album mini game. Awake draws 20 album photos and 20 decoy photos at random from the studio and
 * outdoor sprite pools, hands them to the photo objects and to the drag slots on each page, and
 * stores the first eight sprites on Player.instance.currentPhotos. Each NextPage or WinGame lights
 * one star and raises m_currentNumberOfCharacter, which CalculateStars later saves as the star
 * count. WinGame waits for its voice clip plus two seconds, then sets up the showroom, saves the
 * stars and loads m_NextScene; EndGame saves the stars and returns to the map.
 */
using FenveFen;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

class MiniGameAlbum : MiniGame
{
    #region Inspector Variables

    public static MiniGameAlbum instance;

    [SerializeField]
    private Scenes m_NextScene = Scenes.Showroom;
    [SerializeField]
    private int m_currentNumberOfCharacter;
    [SerializeField]
    private Animator m_Animator;

    List<AlbumPhotoSprite> allPhoto;
    [SerializeField]
    private string m_NameScene;
    [SerializeField]
    private int m_maxNumberOfCharacter = 5;
    [SerializeField]
    private AlbumPhotoSprite[] m_StudioSprites;
    [SerializeField]
    private AlbumOutdoorPhotoSprite[] m_OutdoorSprites;
    /// <summary>
    /// Filled by LoadUniqueSprites with 20 entries; index i belongs to photo object i and to good
    /// slot i.
    /// </summary>
    private AlbumPhotoSprite[] m_CurrentSprites;

        //Private variables

    [SerializeField]
    private AlbumDragPhoto[] m_AlbumPhotos;

    [SerializeField]
    private AlbumPhotoSprite[] m_BadPhotoForAlbum;

    [SerializeField]
    private GameObject[] m_AlbumPages;
    [SerializeField]
    private AlbumPhoto[] m_AlbumPhotoObjects;

    private bool m_IsDragging;

    private AlbumPhoto m_SelectedPhoto;

    [SerializeField]
    private Canvas m_UICanvas;
    private Vector2 m_UICanvasMousePosition;

    private int m_ActiveCount;
    private int m_MaxCount;

    [SerializeField]
    private AudioSource m_AudioStream;

    [SerializeField]
    private Material m_PhotoDefaultMaterial;
    private int m_OutdoorId = -1;

    #endregion
    #region Public variables
    public AlbumPhotoSprite[] currentSprites
    {
        get { return m_CurrentSprites; }
    }

    public AlbumPhotoSprite[] currentBadSprites
    {
        get { return m_BadPhotoForAlbum; }
    }

    public bool isDragging
    {
        get { return m_IsDragging; }
        set { m_IsDragging = value; }
    }

    public AlbumPhoto selectedPhoto
    {
        get { return m_SelectedPhoto; }
        set { m_SelectedPhoto = value; }
    }

    public int activeCount
    {
        get { return m_ActiveCount; }
        set { m_ActiveCount = value; }
    }

    public int maxCount
    {
        get { return m_MaxCount; }
        set { m_MaxCount = value; }
    }

    public AudioSource audioStream
    {
        get { return m_AudioStream; }
    }

    public Material photoDefaultMaterial
    {
        get { return m_PhotoDefaultMaterial; }
    }
    #endregion

    /// <summary>
    /// Behaves like the base coins and AddCoins, which these hide; calls made through a MiniGame
    /// reference still use the base members.
    /// </summary>
    public int coins
    {
        set
        {
            Player.instance.coins = value;
            if (m_MoneyText != null)
            {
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
        coins += val * Player.coin_multiplier;
    }


    #region Unity Functions


    private  void Awake()
    {
        // This private Awake hides the virtual base one, so the shared reset is called explicitly
        // first.
        base.Awake();
        instance = this;
        // The timer is shown at full duration but stays paused until Start turns it on.
        setTimerStatus = false;
        timer = timerDuration;
        InitTimer();
        Init();




        // Picks one of two opening voice streams, depending on whether an outdoor id is set.
        if (m_OutdoorId != -1)
            AudioController.PlayStream(m_AudioStream, "hp-72", false);
        else
            AudioController.PlayStream(m_AudioStream, "hp-68", false);

        maxCount = 20;

        m_currentNumberOfCharacter = 0;

        coins = Player.instance.coins;
		
		Time.timeScale = 1f;

    }

    void Start()
    {
        setTimerStatus = true;
	}

    void Init()
    {
        m_CurrentSprites = new AlbumPhotoSprite[20];
        m_BadPhotoForAlbum = new AlbumPhotoSprite[20];

        LoadUniqueSprites();

        Sprite[] arrSprite = new Sprite[8];
        // pohoto init
        for (int i = 0; i < m_AlbumPhotoObjects.Length; ++i)
        {

            m_AlbumPhotoObjects[i].InitPhoto(m_CurrentSprites[i]);
            if (i < 8)
            {
                arrSprite[i] = m_CurrentSprites[i].sprite;
            }

        }
        // page init
        for (int i = 0; i < m_AlbumPages.Length; ++i)
        {
            // Each page's slots are taken through Shuffle. The first four get good photo indexes
            // page*4 + 0..3 and the rest get decoys from the same range; for example, page 2 gives
            // 8..11 and decoys 8, 9, … The field keeps only the last page's slots.
            m_AlbumPhotos = m_AlbumPages[i].transform.GetComponentsInChildren<AlbumDragPhoto>().Shuffle();

            for (int j = 0; j < m_AlbumPhotos.Length; ++j)
            {
                if (j < 4)
                {
                    m_AlbumPhotos[j].Init(i * 4 + j);
                }
                else
                {
                    m_AlbumPhotos[j].InitBad(i * 4 + (j - 4));
                }
            }

        }
        Player.instance.currentPhotos = arrSprite;
    }

    #endregion

    #region Game Functions

    public void WinGame()
    {
        AudioController.PlayStream(m_AudioStream, "hp-69", false);
        StartCoroutine(Star(m_currentNumberOfCharacter, true));
        m_currentNumberOfCharacter++;


        // The delay is the voice clip length plus two seconds; the showroom gets 250 when an
        // outdoor id is set and 125 otherwise.
        DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-69", true).length + 2f, () =>
        {
            if (m_OutdoorId != -1)
                ShowroomController.Init(250);
            else
                ShowroomController.Init(125);
            chekMode();
            SceneLoader.Instance.SwitchToScene(m_NextScene, SceneLoader.TransitionMethod.Default);

        });
    }

    protected override IEnumerator EndGame()
    {
        yield return new WaitForSeconds(1);
        chekMode();

        SceneLoader.Instance.SwitchToScene(Scenes.Map, SceneLoader.TransitionMethod.Default);
    }

    /// <summary>
    /// The new result is m_currentNumberOfCharacter. numberStarsInLevel gets the value stored
    /// before this run. The key is only ever raised, and only to values from 0 through 5: stored 2
    /// and new 4 saves 4 and reports 2, while new 6 saves nothing.
    /// </summary>
    protected override void CalculateStars(string sceneName, int previousLevel)
    {
        int oldR = 0;
        int newR = m_currentNumberOfCharacter;

        if (PlayerPrefs.HasKey(sceneName))
        {
            oldR = PlayerPrefs.GetInt(sceneName);

        }
        else
        {
            // A missing key is created as 0, so the read below has a value.
            PlayerPrefs.SetInt(sceneName, 0);
            oldR = 0;
        }

        Player.instance.numberStarsInLevel = PlayerPrefs.GetInt(sceneName);
        Player.instance.previousLevel = previousLevel;

        if (newR > oldR)
        {
            switch (newR)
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
            };
        }
        PlayerPrefs.Save();
    }

    private void LoadUniqueSprites()
    {
        allPhoto = new List<AlbumPhotoSprite>();

        for (int i = 0; i < m_StudioSprites.Length; ++i)
        {
            allPhoto.Add(m_StudioSprites[i]);
        }
        for (int i = 0; i < m_OutdoorSprites.Length; ++i)
        {
            for (int j = 0; j < m_OutdoorSprites[i].sprites.Length; ++j)
            {
                allPhoto.Add(m_OutdoorSprites[i].sprites[j]);
            }
        }

        int index = 0;

        for (int i = 0; i < m_CurrentSprites.Length; ++i)
        {
            // Int Random.Range excludes the upper bound, and each pick is removed, so no sprite
            // appears twice across the good and decoy arrays. The pool needs at least 40 sprites;
            // once it is empty, indexing it throws.
            index = Random.Range(0, allPhoto.Count);
            m_CurrentSprites[i] = allPhoto[index];
            allPhoto.RemoveAt(index);
        }

        for (int j = 0; j < m_BadPhotoForAlbum.Length; ++j)
        {
            index = Random.Range(0, allPhoto.Count);
            m_BadPhotoForAlbum[j] = allPhoto[index];
            allPhoto.RemoveAt(index);
        }
    }

    public void DragUpdate(GameObject draggingObject)
    {
        // Turns the mouse screen point into the canvas's local space through its camera, then back
        // into world space for the dragged object.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_UICanvas.transform as RectTransform, Input.mousePosition, m_UICanvas.worldCamera, out m_UICanvasMousePosition);
        draggingObject.transform.position = m_UICanvas.transform.TransformPoint(m_UICanvasMousePosition);
    }

    public void NextPage()
    {
        PlayAnimation();
        // Star indexes m_StarsGO, so the number of pages plus wins is bounded by its length.
        StartCoroutine(Star(m_currentNumberOfCharacter, true));
        m_currentNumberOfCharacter++;
		AudioController.PlaySound("album_photo");
    }

    private void PlayAnimation() 
    {
        if (!m_Animator.enabled)
            m_Animator.enabled = true;
        // activeCount values of 8, 12 and 16 select the page-turn states; other values only swap
        // pages.
        if (activeCount == 8)
        {
            m_Animator.Play("SecondPage", 0, 0f);
        }
        if (activeCount == 12)
        {
            m_Animator.Play("TherdPage", 0, 0f);
        }
        if (activeCount == 16) 
        {
            m_Animator.Play("ForthPage", 0, 0f);
        }
        // Hides the first active page and shows the next one; when the last page is active,
        // nothing changes.
        for (int i = 0; i < m_AlbumPages.Length - 1; ++i)
        {
            if (m_AlbumPages[i].activeSelf)
            {
                m_AlbumPages[i].SetActive(false);
                m_AlbumPages[i + 1].SetActive(true);
                break;
            }
        }
    }

    #endregion
}

/// <summary>
/// A serialized id and sprite pair, read-only from code.
/// </summary>
[System.Serializable]
public class AlbumPhotoSprite
{
    #region
    [SerializeField]
    private int m_ID;
    [SerializeField]
    private Sprite m_Sprite;
    #endregion

    #region
    public int id
    {
        get { return m_ID; }
    }

    public Sprite sprite
    {
        get { return m_Sprite; }
    }
    #endregion
}

/// <summary>
/// A group of sprites under one id; LoadUniqueSprites adds every sprite of every group to the pool.
/// </summary>
[System.Serializable]
public class AlbumOutdoorPhotoSprite
{

    [SerializeField]
    private int m_ID;
    [SerializeField]
    private AlbumPhotoSprite[] m_Sprites;

    public int id { get { return m_ID; } }
    public AlbumPhotoSprite[] sprites { get { return m_Sprites; } }

}
