/*
 * Runs a reward scene: the object slides to a set position, then a sound plays, the stored win
 * amount is added to the player's coins and the map scene loads. The static field set by Init is
 * read only when the move finishes.
 */
using UnityEngine;
using FenveFen;
using DG.Tweening;
using UnityEngine.UI;

public class ShowroomController : MonoBehaviour
{
    public static ShowroomController instance;
    /// <summary>
    /// Static so Init can set it without an instance.
    /// </summary>
    static int winCoins;
    [SerializeField]
    Vector3 m_MovePosition;
    [SerializeField]
    Image[] m_Photos;

    bool m_IsInited;
    [SerializeField]
    protected Text m_MoneyText;

    public int coins
    {
        set
        {
            Player.instance.coins = value;

            if(m_MoneyText != null)
            {
                m_MoneyText.transform.DOScale(1.5f, 0.2f).OnComplete(() => m_MoneyText.transform.DOScale(1f, 0.1f));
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
        // For example, 50 with a multiplier of 2 adds 100.
        coins += val * Player.coin_multiplier;
    }

    void Awake()
    {
        instance = this;

        // m_Photos needs at least as many entries as currentPhotos.
        for (int i = 0; i < Player.instance.currentPhotos.Length; i++)
        {
            m_Photos[i].sprite = Player.instance.currentPhotos[i];
        }
        // Reassigning the same value only refreshes and pulses the label.
        coins = Player.instance.coins;
    }

    void Start()
    {
        AudioController.PlaySound("applause");
    }

    void Update()
    {
        if (!m_IsInited)
        {
            transform.position = Vector3.MoveTowards(transform.position, m_MovePosition, Time.deltaTime * 3);

            // Exact equality works because MoveTowards returns the target once it is in reach.
            if (transform.position == m_MovePosition)
            {
                AudioController.PlaySound("hp-80");
                DOVirtual.DelayedCall(LanguageAudio.GetSoundByName("hp-80").length + 0.5f, () => { AddCoins(winCoins); DOVirtual.DelayedCall(2f, () => { SceneLoader.Instance.SwitchToScene(Scenes.Map); }); });
                // Without this flag the sound and delayed calls would restart every frame.
                m_IsInited = true;
            }
        }
    }

    public static void Init(int coins)
    {
        winCoins = coins;
    }
}
