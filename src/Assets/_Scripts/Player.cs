/*
 * Keeps the player's coins, stars and pills, saving each change to PlayerPrefs. Awake makes this
 * the persistent static instance and loads the saved values. Start sets the ad allowance and
 * subscribes to language changes and rewarded-video rewards. Each reward adds coins and lowers the
 * static ad count.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using FenveFen;

public class Player : MonoBehaviour
{
	public delegate void Callback();

	public static event Callback OnAdAllowed;

    private const int DEFAULT_AD_COUNT = 3;


    private string[] m_CharacterAnimationsStates = {"cat_girl", "dog_boy", "rhinoceros_girl"};

    public static Player instance;
	public bool isRandomLevel;
	public int currentRoundClearing;
	public int timeForClearing;

	/// <summary>
	/// Scales every AddCoins call. For example, with a multiplier of 2, AddCoins(100) adds 200.
	/// </summary>
	public static int coin_multiplier = 1;

	[SerializeField]
	private Item[] m_ItemsDB;
	public Item[] itemsDB{ get { return m_ItemsDB; } }

	[SerializeField]
	private CharacterCostume[] m_CostumesDB;
	public CharacterCostume[] costumesDB{ get { return m_CostumesDB; } }

	[SerializeField]
	private int m_Coins;

	public int coins
	{
		get{ return m_Coins; }
		// Each assignment also writes the value to PlayerPrefs and plays the "Coin" sound, even
		// when coins are spent.
		set
		{
			m_Coins = value;
			PlayerPrefs.SetInt("Coins", value);
			PlayerPrefs.Save();
			AudioController.PlaySound("Coin");

		}

	}

    [SerializeField]
    private bool m_isBuyWedding;
    public bool isBuyWedding
    {
        get { return m_isBuyWedding; }
        set
        {
            m_isBuyWedding = value;
        }
    }

    public void BuyPills()
	{ }

	[SerializeField]
	private int m_Stars;

	public int stars
	{
		get{ return m_Stars; }
		set
		{
			m_Stars = value;
			PlayerPrefs.SetInt("Stars", value);
			PlayerPrefs.Save();
		}
	}

	[SerializeField]
	private int m_Pills;

	public int pills
	{
		get{ return m_Pills; }
		set
		{
			m_Pills = value;
			PlayerPrefs.SetInt("Pills", value);
			PlayerPrefs.Save();
		}
	}


	public void AddStars(int val)
	{
		stars += val;
	}

	public void AddCoins(int val)
	{
		coins += val * coin_multiplier;
	}

	private Sprite[] m_CurrentPhotos;
	public Sprite[] currentPhotos
	{ 
		get{ return m_CurrentPhotos; }
		set{ m_CurrentPhotos = value; }
	}

	void Start()
	{
        InitAdCount();
        Languages.OnLangChange += InitItemsLanguage;
        RewardBasedVideoAd.Instance.OnAdRewarded += GetAdReward;
	}

    /// <summary>
    /// DeleteAll removes every PlayerPrefs key, not only coins and stars, including level progress
    /// and purchases.
    /// </summary>
    private void ClearCoinsAndStars()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

    }

    private static int adCount;
	private float m_CurrentAdTime;


    public void InitAdCount()
    {
        adCount = DEFAULT_AD_COUNT;
    }

    public static int GetAviableAdCount()
	{
		return adCount;
	}
	/// <summary>
	/// Is static so it can be used as the reward handler. It works through instance, so it needs
	/// Awake to have run first.
	/// </summary>
	public static void GetAdReward(object sender, Reward e)
	{
		instance.AddCoins(100);
		adCount--;
		instance.m_CurrentAdTime = Time.time;
		PlayerPrefs.SetInt("AdTimestamp", Utils.GetCurrentTimestamp());
		PlayerPrefs.Save();
	}

	public int GetStateId(string name)
	{
		// Returns -1 for a name that is not in the list.
		return System.Array.FindIndex(m_CharacterAnimationsStates, x => x == name);
	}

	public string GetState(int id)
	{
		return m_CharacterAnimationsStates[id];
	}

	[ContextMenu("Set ids")]
	public void SetIDS()
	{
		for(int i = 0; i < m_CostumesDB.Length; i++)
		{
			for(int j = 0; j < m_CostumesDB[i].items.Length; j++)
			{
				m_CostumesDB[i].items[j].costumeId = (i+1);
			}
		}
	}

	public int previousLevel;
	public int numberStarsInLevel;


	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);

		LoadPlayer();
	}



	public void LoadPlayer()
	{
		// Sets the backing fields directly, so loading does not save again or play the coin sound.
		// Keys that are missing read as 0.
		m_Coins = PlayerPrefs.GetInt("Coins");
		m_Stars = PlayerPrefs.GetInt("Stars");
		previousLevel = -1;
		numberStarsInLevel = 0;

		if (PlayerPrefs.HasKey("Pills"))
		{
			m_Pills = PlayerPrefs.GetInt("Pills");
		}
		else
		{
			// A new player with no saved value starts with one pill.
			m_Pills = 1;
		}

		if (!PlayerPrefs.HasKey("currentLevelEasyMode"))
		{
			PlayerPrefs.SetInt("currentLevelEasyMode", 0);
		}

		if (PlayerPrefs.GetInt("BuyWedding") == 1)
		{
			isBuyWedding = true;
		}
		else
		{
			isBuyWedding = false;
		}

		PlayerPrefs.Save();
	}

	public void InitItemsLanguage(Languages.Language lang)
	{
		for(int j = 0; j < m_ItemsDB.Length; j++)
		{
			m_ItemsDB[j].name = LocalizationManager.GetString(m_ItemsDB[j].alias);
		}
	}

	/// <summary>
	/// Raises the saved star count for a level but never lowers it. For example, a saved 1 and a
	/// count of 3 store 3, while a count of 2 after a saved 3 changes nothing. A count above 5 is
	/// not stored.
	/// </summary>
	public  void chekStars(int count, string lvl)
	{
		var _stars = 0;

		if (PlayerPrefs.HasKey(lvl))
		{
			_stars = PlayerPrefs.GetInt(lvl);
		}
		else
		{
			PlayerPrefs.SetInt(lvl, 0);
			_stars = 0;
		}

		if (count > _stars)
		{
			switch (count)
			{
				case 0:
					PlayerPrefs.SetInt(lvl, 0);

					break;
				case 1:
					PlayerPrefs.SetInt(lvl, 1);

					break;
				case 2:
					PlayerPrefs.SetInt(lvl, 2);

					break;
				case 3:
					PlayerPrefs.SetInt(lvl, 3);

					break;
				case 4:
					PlayerPrefs.SetInt(lvl, 4);
					break;
				case 5:
					PlayerPrefs.SetInt(lvl, 5);

					break;
			}
		}

		PlayerPrefs.Save();
	}
}
