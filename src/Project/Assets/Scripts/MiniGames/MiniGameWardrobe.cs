/*
 * Runs a dress-up round in which characters walk in one at a time and the player drags clothing
 * from an endless scroll onto the current character until its outfit matches the highlighted hint
 * costume. Start picks the hint costumes, builds the hint figures and a shuffled pool of clothing
 * objects, then StartGame brings in the first character and selects hint 0. A match in WearItem
 * leads through CheckSet and TakePhoto to the photo spot. DoPhoto then runs TakePhotoCoroutine,
 * which awards a star and coins, brings in the next character and calls NextHint. hintCurrentId is
 * the shared cursor: it indexes hintCharacters, m_WardrobeCostumes, m_CharacterAnimationsStates
 * and the children of hintsGO together, and it equals hintCount once every hint is done.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;
using UnityEngine.UI;
using Spine.Unity;

using FenveFen;


using static FenveFen.AdsInterop;
using System.IO;

public class MiniGameWardrobe : MiniGame
{
	/// <summary>
	/// Assigned in Awake; TakePhoto and DoPhoto set isPause through it.
	/// </summary>
	public static MiniGameWardrobe instance;

	/// <summary>
	/// Replaced in Start by LoadUniqueCostumes, so entry i is the costume of hint i.
	/// </summary>
	[SerializeField]private CharacterCostume[] m_WardrobeCostumes;
	[SerializeField] private int m_maxNumberOfCharacter;
	/// <summary>
	/// Number of characters photographed so far; TakePhotoCoroutine uses it as the star index
	/// before raising it, and CalculateStars stores it as the star count.
	/// </summary>
	private int m_currentNumberOfCharacter;

	/// <summary>
	/// Raised once per TakePhoto; EndGame plays the happy ending only when it is above zero.
	/// </summary>
	private int shootsCount;

	[SerializeField]private Sprite[] wardrobeHanger;

	[Header("Hints")]
	[SerializeField] private Transform   hintsGO;
	/// <summary>
	/// Hint count
	/// </summary>
	[SerializeField] private int   hintCount;
	/// <summary>
	/// Hint characters array
	/// </summary>
	private CharacterWardrobe[] hintCharacters;
	/// <summary>
	/// Current hint
	/// </summary>
	private int hintCurrentId;
	[SerializeField]private Canvas uiCanvas;
	/// <summary>
	/// Pointer position on the canvas
	/// </summary>
	private Vector2 uiCanvasMousePosition;
	#region WARDROBE
	[Header("Wardrobe")]
	[SerializeField]   private GameObject[]   wardrobeObjects;
	[SerializeField]                    private Transform        wardrobeGO;
    /// <summary>
    /// dragAllow is off while characters walk or the camera moves, and ZoomScreen turns it back on.
    /// </summary>
    public ScrollRectEndless wardrobeScrollRect;
    #endregion
    #region CHARACTER
    /// <summary>
    /// Current character
    /// </summary>
    public CharacterWardrobe character;
    /// <summary>
    /// The two characters alternate: each new arrival uses whichever one is not current.
    /// </summary>
    [SerializeField]      private CharacterWardrobe        m_CharacterFirst;
    [SerializeField]      private CharacterWardrobe        m_CharacterSecond;
	#endregion
	#region PHOTO
	[Header("Frame")]
	[SerializeField] private GameObject frameCanvas;
	/// <summary>
	/// Shows the completed hint costume inside the photo frame.
	/// </summary>
	[SerializeField] private CharacterWardrobe frameCharacter;
	[SerializeField] private Animation m_FrameAnimation;
    #endregion
    #region DRAGGING
    public bool isDragging;
	public WardrobeItem draggingItem;
	public Image draggingObject;
	#endregion

	#region ANIMATION
	[SerializeField]
	private SkeletonAnimation m_LeftDoor;

	[SerializeField]
	private SkeletonAnimation m_RightDoor;

	[SerializeField]
	private SkeletonAnimation m_PeppaAnimation;

	[SerializeField]
	private Image m_Flashlight;
	#endregion

	[SerializeField] private CharacterCostumeDefault[] m_DefaultCostumes;

	//Hint position before zoom
	private Vector3 m_TempHintPosition;
	[SerializeField] private Camera m_GUICamera;

	[SerializeField] private RectTransform m_BackgroundCanvas;
	[SerializeField] private RectTransform m_WardrobeCanvas;
	/// <summary>
	/// These positions are local positions, filled per aspect ratio by InitCanvasSize.
	/// </summary>
	Vector3 m_StartCharacterPosition;
	Vector3 m_CarpetPosition;
	Vector3 m_PhotoPosition;
	Vector3 m_EndCharacterPosition;
	Vector3 m_ZoomPosition;
	float m_ZoomScale;
	Vector3 m_HintPosition;

	/// <summary>
	/// Box collider to character
	/// </summary>
	private BoxCollider2D m_CurrentCharacterCollider;

	[SerializeField]
	private GameObject[] m_SwipeZones;

	[SerializeField]
	private Transform m_LeftSide;

	[SerializeField]
	private Transform m_RightSide;

	//Tutorial
	[SerializeField] private GameObject m_TutorialObject;

	[SerializeField] private GameObject m_ButtonHelper;

	[SerializeField] private GameObject m_TutorialFinger;

	[SerializeField] private GameObject m_ButtonForPhoto;

	/// <summary>
	/// When true, ZoomScreen opens the tutorial; Awake and DisableButtonHelper clear it.
	/// </summary>
	bool m_IsTutorial;

	/// <summary>
	/// Shuffled in Start; entry i is the skin of hint i and of the character that arrives for it.
	/// </summary>
	private string[] m_CharacterAnimationsStates = new string[3]{"cat_girl", "dog_boy", "rhinoceros_girl"};

	[SerializeField]
	private ConfigurationWardrobe config;

	/// <summary>
	/// Easy mode only: one flag per item slot, indexed by (int)itemType, so item types must map to
	/// 0–3. A slot is locked once a correct item is worn, and the flags are reset for each
	/// character.
	/// </summary>
	private bool[] m_ListOfGoodClosesParts;

	/// <summary>
	/// Every item of every hint costume, shuffled; worn items are taken out by RemoveItem.
	/// </summary>
	List<WardrobeItem> wardrobeItems = new List<WardrobeItem>();

	readonly Color m_HintSelectedColor = new Color(0.97f, 1f, 0.5f);

	/// <summary>
	/// Its deceleration rate is set in Start from the easy_mode preference.
	/// </summary>
	[SerializeField]
	private ScrollRectEndless m_Speed;

	[SerializeField]
	private Scenes m_NextScene = Scenes.Map;

	/// <summary>
	/// Holds the leaving character so that the exit tween hides that one even after character has
	/// moved on.
	/// </summary>
	GameObject tempCharacterGO;

	/// <summary>
	/// While true, DragUpdate ignores the pointer so the scripted tween controls the dragged image.
	/// </summary>
	public bool autoDrag;

	/// <summary>
	/// Default character costumes
	/// </summary>
	public CharacterCostumeDefault[] defaultCostumes
	{
		get
		{
			return m_DefaultCostumes;
		}
	}

	/// <summary>
	/// base.Awake runs first; the sides are then pinned to the screen edges, and timeScale is reset
	/// in case an earlier scene left it changed.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		instance = this;
		m_currentNumberOfCharacter = 0;

		InitCanvasSize();
		m_LeftSide.transform.position = new Vector3(PNGetScreen.left, m_LeftSide.transform.position.y);
		m_RightSide.transform.position = new Vector3(PNGetScreen.right, m_RightSide.transform.position.y);

		m_IsTutorial = false;
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Closes the tutorial, resumes the timer and stores Tutorial_Wardrobe = 1 so the tutorial is
	/// marked as seen.
	/// </summary>
	public void DisableButtonHelper()
	{
		m_ButtonHelper.SetActive(false);
		m_TutorialObject.SetActive(false);
		setTimerStatus = true;
		PlayerPrefs.SetInt("Tutorial_Wardrobe", 1);
		PlayerPrefs.Save();
		m_IsTutorial = false;
	}

	/// <summary>
	/// Only the hint x position differs between the three layouts; for any other aspect type only
	/// m_ZoomPosition is assigned and the other fields keep their existing values.
	/// </summary>
	public void InitCanvasSize()
	{
		m_ZoomPosition = new Vector3(2f, -0.82f, -10f);
		if (AspectManager.currentAspectRatio.type == AspectManager.AspectRatio.AspectRatioType.Resolution_4x3)
		{
			m_BackgroundCanvas.sizeDelta = new Vector2(1440f, 1080f);
			m_WardrobeCanvas.sizeDelta = new Vector2(1440f, 1080f);
			m_StartCharacterPosition = new Vector3(3f, -3.4f, 0);
			m_CarpetPosition = new Vector3(0.06f, -3.19f, 0);
			m_PhotoPosition = new Vector3(-4.45f, -1.885f, 0);
			m_EndCharacterPosition = new Vector3(-6.93f, -3.44f, 0);
			m_ZoomScale = 3.25f;
			m_HintPosition = new Vector3(-1.05f, 0.2f, 0);
		}
		else if (AspectManager.currentAspectRatio.type == AspectManager.AspectRatio.AspectRatioType.Resolution_16x9)
		{
			m_BackgroundCanvas.sizeDelta = new Vector2(1920f, 1080f);
			m_WardrobeCanvas.sizeDelta = new Vector2(1920f, 1080f);
			m_StartCharacterPosition = new Vector3(3f, -3.4f, 0);
			m_CarpetPosition = new Vector3(0.06f, -3.19f, 0);
			m_PhotoPosition = new Vector3(-4.45f, -1.885f, 0);
			m_EndCharacterPosition = new Vector3(-6.93f, -3.44f, 0);
			m_ZoomScale = 3.25f;
			m_HintPosition = new Vector3(-1.1f, 0.2f, 0);
		}
		else if (AspectManager.currentAspectRatio.type == AspectManager.AspectRatio.AspectRatioType.Resolution_16x10)
		{
			m_BackgroundCanvas.sizeDelta = new Vector2(1920f, 1200f);
			m_WardrobeCanvas.sizeDelta = new Vector2(1920f, 1200f);
			m_StartCharacterPosition = new Vector3(3f, -3.4f, 0);
			m_CarpetPosition = new Vector3(0.06f, -3.19f, 0);
			m_PhotoPosition = new Vector3(-4.45f, -1.885f, 0);
			m_EndCharacterPosition = new Vector3(-6.93f, -3.44f, 0);
			m_ZoomScale = 3.25f;
			m_HintPosition = new Vector3(-1.25f, 0.2f, 0);
		}
	}

    /// <summary>
    /// Order matters here: the skins are shuffled and the costumes loaded before the hint loop
    /// reads both by index i.
    /// </summary>
    void Start()
	{
		AudioController.PlayMusic("GameBackground");
		wardrobeScrollRect.dragAllow = false;
		// A lower deceleration rate makes the scroll stop sooner in easy mode (0.1 against 0.2).
		if (PlayerPrefs.GetInt("easy_mode") == 1)
			m_Speed.decelerationRate = 0.1f;
		else
			m_Speed.decelerationRate = 0.2f;
		hintCharacters = new CharacterWardrobe[hintCount];

		m_CharacterAnimationsStates = Utils.Shuffle<string>(m_CharacterAnimationsStates);
		character.animationController.skeleton.SetSkin(m_CharacterAnimationsStates[0]);
		m_WardrobeCostumes = LoadUniqueCostumes();

		for (int i = 0; i < hintCount; i++)
		{
			var hint = hintsGO.GetChild(i).gameObject;
			var hintCharacter = hint.transform.GetChild(0).GetComponent<CharacterWardrobe>();
			hintCharacter.InitCostume(m_WardrobeCostumes[i]);
			// When the state of Player.instance.itemsDB[6] is above i, the whole costume of hint i
			// is also offered as one object. For example, a state of 2 adds full costumes for
			// hints 0 and 1.
			if (Player.instance.itemsDB[6].state > i)
			{
				hint = GameObject.Instantiate(wardrobeObjects[4]);
				hint.transform.SetParent(wardrobeGO, false);
				hint.GetComponent<WardrobeCostumeObject>().InitCostume(m_WardrobeCostumes[i]);
			}
			wardrobeItems.AddRange(m_WardrobeCostumes[i].items);
			hintCharacter.animationController.skeleton.SetSkin(m_CharacterAnimationsStates[i]);
			hintCharacters[i] = hintCharacter;
		}
		// Shuffled after all hints are collected, so items from different costumes are mixed in
		// the scroll.
		wardrobeItems = Utils.Shuffle<WardrobeItem>(wardrobeItems);

		for (int i = 0; i < wardrobeItems.Count; i++)
		{
			var item = GameObject.Instantiate(wardrobeObjects[(int)wardrobeItems[i].itemType]);
			item.transform.SetParent(wardrobeGO, false);
			item.GetComponent<WardrobeObject>().Init(wardrobeItems[i]);
		}

		// The timer restarts from its full duration on each run.
		timer = timerDuration;
		InitTimer();

		m_CountPills.text = Player.instance.pills.ToString();
		wardrobeScrollRect.Init(3, 15, ScrollRectEndless.ScrollType.Move, ScrollRectEndless.EndlessType.Accurate, delegate{
			AudioController.PlaySound(new string[]{"swipe_1", "swipe_2", "swipe_3"});
		});

		StartCoroutine(StartGame());
	}

	/// <summary>
	/// The walk takes 0.5 s per unit of distance. From (3,-3.4) to (0.06,-3.19), about 2.95 units,
	/// it takes about 1.47 s. The collider stays off until a drag starts.
	/// </summary>
	private void CharacterComeToWardrobe(CharacterWardrobe currentCharacter, int characterId)
	{
		OpenRightDoor();
		currentCharacter.gameObject.SetActive(true);
		m_CurrentCharacterCollider = currentCharacter.GetComponent<BoxCollider2D>();
		m_CurrentCharacterCollider.enabled = false;
		currentCharacter.animationController.skeleton.SetSkin(m_CharacterAnimationsStates[characterId]);
		currentCharacter.InitCostume(GetDefaultCostume(m_CharacterAnimationsStates[characterId]));
		currentCharacter.transform.localPosition = m_StartCharacterPosition;
		// Flipped to face the walking direction, then turned back to face forward on arrival.
		currentCharacter.animationController.skeleton.flipX = true;
		currentCharacter.animationController.state.SetAnimation(0, "WalkFast", true);
		currentCharacter.transform.DOLocalMove(m_CarpetPosition, Vector2.Distance(currentCharacter.transform.localPosition, m_CarpetPosition) * 0.5f).SetEase(Ease.Linear).OnComplete(()=>
			{
				AudioController.PlaySound("steps_2");
				currentCharacter.animationController.skeleton.flipX = false;
				currentCharacter.animationController.state.SetAnimation(0, "Idle", true);
				// character changes only here, at the end of the walk, not when the walk starts.
				character = currentCharacter;
				CloseRightDoor();
			});
	}

	/// <summary>
	/// Start new wardrobe level
	/// </summary>
	/// <returns></returns>
	protected override IEnumerator StartGame()
	{
		// The fixed 6 s wait covers the arrival walk. The easy-mode slot flags are created before
		// SelectHint, so they exist before any item can be worn.
		AudioController.PlaySound("hp-6");

		CharacterComeToWardrobe(m_CharacterFirst,0);
		yield return new WaitForSeconds(6f);
		AudioController.PlaySound("hp-7");

		m_ListOfGoodClosesParts = new bool[4];
		SelectHint(0);
		StartCoroutine(GameTimer());
		isActive = true;
	}

	/// <summary>
	/// Waits for the length of the spoken clip plus 0.75 s before the common ending.
	/// </summary>
	protected override IEnumerator EndGame()
	{
		if (shootsCount > 0)
		{
			AudioController.PlaySound("hp-18");
			m_PeppaAnimation.state.SetAnimation(0, "Happy", true);
			m_PeppaAnimation.state.AddAnimation(0, "IdleLong1", true, 3f);
			AudioController.PlaySound("jump");
			yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-18").length + 0.75f);
	    }
	    else
	    {
			StopGame();
			AudioController.PlaySound("hp-19");
	        yield return new WaitForSeconds(LanguageAudio.GetSoundByName("hp-19").length + 0.75f);
        }

		// TutorialState is written only when no Tutorial key exists yet.
		if (!PlayerPrefs.HasKey("Tutorial"))
		{
			PlayerPrefs.SetInt("TutorialState", 1);
			PlayerPrefs.Save();
		}
		// End
		chekMode();
		yield return new WaitForSeconds(1f);
		RateMe();
	}

	/// <summary>
	/// Keeps the best result: the stored value is raised only when more characters were
	/// photographed. With stored 2 and 3 photographed, 3 is written; with stored 4 and 3
	/// photographed, nothing changes. Counts above 5 fall through the switch and are not written.
	/// </summary>
	protected override void CalculateStars(string sceneName, int previousLevel)
	{
		int nCurrentStars = 0;
		int nOldStars = m_currentNumberOfCharacter;

		if (PlayerPrefs.HasKey(sceneName))
		{
			nCurrentStars = PlayerPrefs.GetInt(sceneName);
		}
		else
		{
			PlayerPrefs.SetInt(sceneName, 0);
			nCurrentStars = 0;
		}

		// Read before the update below, so Player gets the previous best, or 0 on a first play.
		Player.instance.numberStarsInLevel = PlayerPrefs.GetInt(sceneName);
		Player.instance.previousLevel = previousLevel;

		if (nOldStars > nCurrentStars)
		{
			switch (nOldStars)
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
	/// Take photo
	/// </summary>
    public void TakePhoto()
	{
		// Reached from CheckSet when the outfit matches. Scrolling and the timer stop, DisableHint
		// sends the hint back and unzooms, and after the walk the level is paused until DoPhoto.
		shootsCount ++;
		character.animationController.state.SetAnimation(0, "WalkFast", true);
		wardrobeScrollRect.dragAllow = false;
		setTimerStatus = false;
		character.animationController.skeleton.flipX = true;
		DisableHint(hintCurrentId);
		character.transform.DOLocalMove(m_PhotoPosition, Vector2.Distance(character.transform.localPosition, m_PhotoPosition) * 0.5f).SetEase(Ease.Linear).OnComplete(()=>
			{
				AudioController.PlaySound("steps_2");
				character.animationController.skeleton.flipX = false;
				character.animationController.state.SetAnimation(0, "Idle", true);
				config.ToFinish();
				instance.isPause = true;
			}
		);
    }

    /// <summary>
    /// Show the photo frame and go on with the next character
    /// </summary>
    public override void DoPhoto()
	{
        // The coroutine first waits for the end of the frame, so the reset of the slot flags, the
        // unpause and config.ToStart below all run before its body.
        StartCoroutine(TakePhotoCoroutine());

		m_ListOfGoodClosesParts = new bool[4];
		instance.isPause = false;
		config.ToStart();

		m_ButtonForPhoto.SetActive(false);
	}

	/// <summary>
	/// After the shutter and frame, the star takes the index held before the increment, so the
	/// first photo gives star 0. The 4 s and 2 s waits pace the frame and the hand-over.
	/// </summary>
	IEnumerator TakePhotoCoroutine()
	{
		yield return new WaitForEndOfFrame();
		AudioController.PlaySound(new string[]{"CameraShutter", "hp-16"});
		Flashlight();
		tempCharacterGO = character.gameObject;
		m_FrameAnimation.Play("FrameAnimation");
		frameCanvas.SetActive(true);
		AudioController.PlaySound("photo_shot");
		frameCharacter.InitCostume(m_WardrobeCostumes[hintCurrentId]);
		frameCharacter.animationController.skeleton.SetSkin(m_CharacterAnimationsStates[hintCurrentId]);
		yield return new WaitForSeconds(4f);
		StartCoroutine(Star(m_currentNumberOfCharacter, true));
		m_currentNumberOfCharacter++;
		AddCoins(25);
		frameCanvas.SetActive(false);
		setTimerStatus = true;
		yield return new WaitForSeconds(2f);
		// The next character takes the skin at hintCurrentId + 1, because NextHint moves the
		// cursor only after the exit walk.
		if (hintCurrentId + 1 < hintCount)
		{
			if (character == m_CharacterSecond)
				CharacterComeToWardrobe(m_CharacterFirst, hintCurrentId + 1);
			else if (character == m_CharacterFirst)
			    CharacterComeToWardrobe(m_CharacterSecond, hintCurrentId + 1);
		}
		// Still the leaving character, since the new arrival becomes character only when its own
		// walk ends.
		character.animationController.skeleton.flipX = true;
		character.animationController.state.SetAnimation(0, "WalkFast", true);
		OpenLeftDoor();
		character.transform.DOLocalMove(m_EndCharacterPosition, Vector2.Distance(character.transform.localPosition, m_EndCharacterPosition) * 0.5f).SetEase(Ease.Linear).OnComplete(()=>
		{
			AudioController.PlaySound("steps_2");
			// Uses tempCharacterGO because character may already point at the new arrival when
			// this runs.
			tempCharacterGO.SetActive(false);
			NextHint();
			CloseLeftDoor();
		});
	}
    /// <summary>
    /// Get screen part
    /// </summary>
    /// <param name="rectTransform">Rectangle to image</param>
    /// <returns></returns>
    public IEnumerator ScreenshotCoroutine(RectTransform rectTransform)
    {
        // Pixel size of the rect in screen space, using the canvas scale factor.
        int width = Convert.ToInt32(rectTransform.rect.width * uiCanvas.scaleFactor);
        int height = Convert.ToInt32(rectTransform.rect.height * uiCanvas.scaleFactor);
        // Waits for the end of the frame so ReadPixels reads the fully drawn frame.
        yield return new WaitForEndOfFrame();
        // The capture is centred on the screen and shifted by half the rect's local position.
        int startX = Screen.width / 2 - width / 2;
        int startY = Screen.height / 2 - height / 2;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(startX + rectTransform.localPosition.x / 2, startY + rectTransform.localPosition.y / 2, width, height),0,0);
        tex.Apply ();
        var bytes = tex.EncodeToPNG();
        // The texture is destroyed once it is encoded, so it does not stay in memory.
        Destroy(tex);
        // File.WriteAllBytes throws if the Photos folder does not exist. The name holds only the
        // time of day, so two shots in the same second overwrite each other.
        File.WriteAllBytes(Application.dataPath + "/Photos/image-" + DateTime.Now.ToString("HH-mm-ss") + ".wardrobe.png", bytes);
    }
    
    /// <summary>
    /// Width and height are the rect size times lossyScale, and y is flipped as Screen.height minus
    /// the y position.
    /// </summary>
    public Rect RectTransformToScreenSpace(RectTransform transform)
    {
        Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
        return new Rect (transform.position.x, Screen.height - transform.position.y, size.x, size.y);
    }
    /// <summary>
    /// Wear item on character
    /// </summary>
    /// <param name="item">Item which you are wear</param>
    /// <param name="useSound">Bool for use audio</param>
    /// <returns>Returns old item</returns>
    public WardrobeItem WearItem(WardrobeItem item, bool useSound = true)
    {
		// Normal mode accepts any item and returns the item that was in that slot before, as
		// GetItem reports it. The voice line depends on whether the item belongs to the hint set.
		if (!GameSettings.IsEasyModeEnabled())
		{
			var oldItem = character.GetItem(item.itemType);
			character.InitPart(item);
			if (useSound)
			{
				if (item.itemType == WardrobeItemType.Chest)
					AudioController.PlaySound("wear_chest_3");
				else if (item.itemType == WardrobeItemType.Head)
					AudioController.PlaySound("wear_hat_3");
				if (hintCharacters[hintCurrentId].hasSetItem(item))
					AudioController.PlaySound(LanguageAudio.RandomSound(new string[]{"hp-11", "hp-12", "hp-13"}));
				else
					AudioController.PlaySound(LanguageAudio.RandomSound(new string[]{"hp-8", "hp-9", "hp-10"}));
			}
			// CheckSet runs before RemoveItem, so a completing item can start TakePhoto before it
			// leaves the pool.
			CheckSet();
			RemoveItem(item.id);
			return oldItem;
		}
		else
		{
			// In easy mode a correct item is always worn and locks its slot.
			if (hintCharacters[hintCurrentId].hasSetItem(item))
			{
				var oldItem = character.GetItem(item.itemType);
				m_ListOfGoodClosesParts[(int)(item.itemType)] = true;

				character.InitPart(item);
				if (useSound)
				{
					if (item.itemType == WardrobeItemType.Chest)
						AudioController.PlaySound("wear_chest_3");
					else if (item.itemType == WardrobeItemType.Head)
						AudioController.PlaySound("wear_hat_3");
					AudioController.PlaySound(LanguageAudio.RandomSound(new string[]{"hp-11", "hp-12", "hp-13"}));
				}
				CheckSet();
				RemoveItem(item.id);
				return oldItem;
			}
			else
			{
				// A wrong item can replace only a wrong item; once the slot is locked it is
				// refused.
				if (!m_ListOfGoodClosesParts[(int)(item.itemType)])
				{
					var oldItem = character.GetItem(item.itemType);
					character.InitPart(item);
					if (useSound)
					{
						AudioController.PlaySound(LanguageAudio.RandomSound(new string[]{"hp-8", "hp-9", "hp-10"}));
					}
					CheckSet();
					RemoveItem(item.id);
					return oldItem;
				}
				else
				{
					// Refused: nothing changes and null is returned.
					if (useSound)
					{
						AudioController.PlaySound(LanguageAudio.RandomSound(new string[]{"hp-8", "hp-9", "hp-10"}));
					}
					return null;
				}
			}
		}
    }
    /// <summary>
    /// Returns what the character wears in the item's slot, but only when the item belongs to the
    /// hint set; otherwise it returns null.
    /// </summary>
    public WardrobeItem CurrentItem(WardrobeItem item)
    {
		if (hintCharacters[hintCurrentId].hasSetItem(item))
		{
			return character.GetItem(item.itemType);
		}
		else
		{
			return null;
		}
    }
    /// <summary>
    /// Get costumes for hint characters
    /// </summary>
    private CharacterCostume[] LoadUniqueCostumes()
    {
	    // Draws random indices and draws again on a repeat. For example, with 5 costumes and 3
	    // hints it might draw 2, then redraw until it gets something other than 2, and so on. With
	    // fewer costumes than hints the retry loop never finishes.
	    int uniqueNumber = 0;
	    int[] temparrayUniqueCodeArray = new int[hintCount];
	    // The -1 fill keeps unfilled slots from matching the real index 0.
	    Array.Fill(temparrayUniqueCodeArray, -1);

	    CharacterCostume[] result = new CharacterCostume[hintCount];

	    for (int i = 0; i < hintCount; i++)
	    {
		    temparrayUniqueCodeArray[i] = -1;
		    uniqueNumber = UnityEngine.Random.Range(0, Player.instance.costumesDB.Length);
		    while (Array.Exists(temparrayUniqueCodeArray, x => x == uniqueNumber) == true)
		    {
			    uniqueNumber = UnityEngine.Random.Range(0, Player.instance.costumesDB.Length);
		    }

		    temparrayUniqueCodeArray[i] = uniqueNumber;
		    result[i] = Player.instance.costumesDB[uniqueNumber];
	    }

	    return result;
    }
    public void DragStart(WardrobeItem dragItem)
    {
        isDragging = true;
        draggingItem = dragItem;
        draggingObject.sprite = dragItem.image;
        // The drag image is shown at twice the sprite's pixel size.
        draggingObject.rectTransform.sizeDelta = draggingObject.overrideSprite.rect.size * 2;
        draggingObject.gameObject.SetActive(true);
		
		if (!GameSettings.IsEasyModeEnabled())
			m_CurrentCharacterCollider.enabled = true;

        // Swipe zones are hidden while dragging and brought back by DragStop.
        for (int i = 0; i < m_SwipeZones.Length; i++)
        {
	        m_SwipeZones[i].SetActive(false);
        }
    }

	/// <summary>
	/// A scripted drag: the finger and the drag image move over 1.5 s to 1 unit above the
	/// character. draggingItem must already be set by DragStart.
	/// </summary>
	public void DragAuto(WardrobeObject wardrobeObject)
	{
		RectTransformUtility.ScreenPointToLocalPointInRectangle(uiCanvas.transform as RectTransform, Input.mousePosition, uiCanvas.worldCamera, out uiCanvasMousePosition);
		draggingObject.transform.position = uiCanvas.transform.TransformPoint(uiCanvasMousePosition);
		m_TutorialFinger.transform.position = uiCanvas.transform.TransformPoint(uiCanvasMousePosition);
		autoDrag = true;
		wardrobeScrollRect.dragAllow = false;
		m_TutorialFinger.transform.DOMove(new Vector3(character.transform.position.x,character.transform.position.y + 1,character.transform.position.z), 1.5f).SetEase(Ease.Linear);
		draggingObject.transform.DOMove(new Vector3(character.transform.position.x,character.transform.position.y + 1,character.transform.position.z), 1.5f).SetEase(Ease.Linear).OnComplete(()=>
		{
			wardrobeObject.WearItem();
			// Must run before DragStop, which clears draggingItem.
			WearItem(draggingItem);
			autoDrag = false;
			wardrobeScrollRect.dragAllow = true;
			DragStop();
			wardrobeObject.wardrobeSprite.gameObject.SetActive(true);
			m_TutorialFinger.SetActive(false);
			// Stores WardrobeSwipeTutorial = 1 after the scripted drag.
			PlayerPrefs.SetInt("WardrobeSwipeTutorial", 1);
			PlayerPrefs.Save();
		});
	}
	
	public void DragUpdate()
    {
		if (!autoDrag)
		{
			// Turns the pointer into a canvas-local point, then into world space, so the image
			// follows the pointer at any canvas scale.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(uiCanvas.transform as RectTransform, Input.mousePosition, uiCanvas.worldCamera, out uiCanvasMousePosition);
			draggingObject.transform.position = uiCanvas.transform.TransformPoint(uiCanvasMousePosition);
		}
    }

    public void DragStop()
    {
        isDragging = false;
        draggingItem = null;
        draggingObject.gameObject.SetActive(false);
		
		if (!GameSettings.IsEasyModeEnabled())
			m_CurrentCharacterCollider.enabled = false;

        for (int i = 0; i < m_SwipeZones.Length; i++)
        {
	        m_SwipeZones[i].SetActive(true);
        }
    }
    /// <summary>
    /// Check ready costume
    /// </summary>
    /// <returns>Returns true/false</returns>
    bool CheckSet()
    {
        // Compares the full current costume with the hint; a match starts the photo sequence.
        if (hintCharacters[hintCurrentId].isSetEquals(character.costume.items))
        {
            TakePhoto();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Zoom camera
    /// </summary>
    void ZoomScreen()
    {
		// Both tweens take 0.5 s. When the move finishes, the banner is refreshed only if its
		// position differs, dragging is allowed again and the hint is highlighted.
		m_GUICamera.DOOrthoSize(m_ZoomScale, 0.5f);
		m_GUICamera.transform.DOMove(m_ZoomPosition, 0.5f).OnComplete(()=>
	        {
				AdPosition adPos = AdPosition.Bottom_Right;
				if(ManagerGoogle.Instance.GetAdPos() != adPos)
				ManagerGoogle.Instance.RefreshSmallBanner(adPos, AdSize.Standard_banner_320x50);
				ManagerGoogle.Instance.ShowSmallBanner (false);
				wardrobeScrollRect.dragAllow = true;
		        if (m_IsTutorial)
		        	ShowTutorial();
		        EnableHint(hintCurrentId);});
    }

    /// <summary>
    /// Show tutorial
    /// </summary>
    void ShowTutorial()
    {
        // The timer stays paused until DisableButtonHelper.
        m_ButtonHelper.SetActive(true);
        setTimerStatus = false;
        m_TutorialObject.SetActive(true);
    }

    /// <summary>
    /// 	Unzoom camera
    /// </summary>
    void UnzoomScreen()
    {
	    // Puts the camera back to (0, 1, -10) with size 5.
	    ManagerGoogle.Instance.HideSmallBanner(true);
		m_GUICamera.transform.DOMove(new Vector3(0, 1, -10), 0.5f);
		m_GUICamera.DOOrthoSize(5f, 0.5f);
    }

    /// <summary>
    /// Go to next hint
    /// </summary>
    void NextHint()
    {
        // After the last hint the cursor is set to hintCount, and StopGame runs only while
        // isActive is set.
        if (hintCurrentId + 1 < hintCount)
        {
            SelectHint(hintCurrentId + 1);
			AudioController.PlaySound("hp-17");
        }
        else
        {
            hintCurrentId = hintCount;
            character.gameObject.SetActive(false);
            if (isActive)
            {
                StopGame();
                m_GameWin = true;
            }
            setTimerStatus = true;
        }
    }
    /// <summary>
    /// Select new hint
    /// </summary>
    /// <param name="hintId">Hint id</param>
    void SelectHint(int hintId)
    {
		// ZoomScreen reads hintCurrentId only when its tween completes, so assigning the id after
		// the call still highlights the new hint.
		ZoomScreen();
        hintCurrentId = hintId;
    }
    /// <summary>
    /// Enable hint
    /// </summary>
    /// <param name="hintId">Hint id</param>
    void EnableHint(int hintId)
    {
        // Saves the resting position so DisableHint can return the hint there.
        m_TempHintPosition = hintsGO.GetChild(hintId).transform.localPosition;
		hintsGO.GetChild(hintId).DOLocalMove(m_HintPosition, 0.5f);
        hintsGO.GetChild(hintId).DOScale(1.2f, 0.5f);
        hintsGO.GetChild(hintId).GetComponent<SpriteRenderer>().color = m_HintSelectedColor;
    }
    /// <summary>
    /// Disable hint
    /// </summary>
    /// <param name="hintId">Hint id</param>
    void DisableHint(int hintId)
    {
        // UnzoomScreen waits for the shrink to finish.
        hintsGO.GetChild(hintId).DOLocalMove(m_TempHintPosition, 0.5f);
        hintsGO.GetChild(hintId).DOScale(0.8f, 0.5f).OnComplete(()=>
        {
            AudioController.PlaySound("hint");
            UnzoomScreen();
        });
        hintsGO.GetChild(hintId).GetComponent<SpriteRenderer>().color = Color.white;
    }
    /// <summary>
    /// Remove costume item
    /// </summary>
    /// <param name="id">Id item</param>
    void RemoveItem(int id)
    {
        // Removes the first entry with this id; an id that is not found is ignored.
        int index = wardrobeItems.FindIndex(x => x.id == id);
        if (index != -1)
            wardrobeItems.RemoveAt(index);
    }
	/// <summary>
	/// Reports inactive only when the base timer is inactive and every hint is done; otherwise it
	/// stays true.
	/// </summary>
	protected override bool isTimerActive
	{
		get
		{
			if (base.isTimerActive == false && hintCurrentId == hintCount)
			{
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Door animations play on track 0 without looping.
	/// </summary>
	public void OpenLeftDoor()
	{
		m_LeftDoor.state.SetAnimation(0, "Open", false);
	}

	public void OpenRightDoor()
	{
		m_RightDoor.state.SetAnimation(0, "Open", false);
	}

	public void CloseLeftDoor()
	{
		m_LeftDoor.state.SetAnimation(0, "Close", false);
	}

	public void CloseRightDoor()
	{
		m_RightDoor.state.SetAnimation(0, "Close", false);
	}

	/// <summary>
	/// Sets the overlay to white, then fades its alpha to 0 over 0.6 s.
	/// </summary>
	public void Flashlight()
	{
		m_Flashlight.color = Color.white;
		m_Flashlight.DOColor(new Color(1, 1, 1, 0), 0.6f);
	}

	/// <summary>
	/// Expects an entry for every skin name; Array.Find returns the default value when none
	/// matches.
	/// </summary>
	public CharacterCostume GetDefaultCostume(string skin)
	{
		return Array.Find(m_DefaultCostumes, x => x.skinName == skin).costume;
	}
}
