/*
 * One selectable picture card in the endless scroll, holding a database entry and its index. It
 * forwards drag, scroll and end-drag events to the game's scroll rect, gated by the pause and
 * dragAllow flags. It asks the game to load it on a press or, outside easy mode, on a drag that
 * moves well below the press point. The static currentTintamarresque records the last card
 * enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Tintamarresque : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IScrollHandler
{
    #region Static Variables

    private static Tintamarresque activeTintamarresque;
    /// <summary>
    /// -1 means no card has been enabled yet; the game resets it in Awake.
    /// </summary>
    public static int currentTintamarresque = -1;
    #endregion
    #region Serialized Fields

    private int m_TintamarresqueId;
    private TintamarresqueObject m_Tintamarresque;
    private bool m_IsEnabled;
    public Image m_Image;

    #endregion

    #region Public Variables

    public int tintamarresqueId
    {
        get
        {
            return m_TintamarresqueId;
        }
    }
    public TintamarresqueObject tintamarresque
    {
        get
        {
            return m_Tintamarresque;
        }
        set
        {
            m_Tintamarresque = value;
        }
    }
    public bool isEnabled
    {
        get
        {
            return m_IsEnabled;
        }
        set
        {
            m_IsEnabled = value;
        }
    }
    public Image image
    {
        get
        {
            return m_Image;
        }
    }

    #endregion

    #region Public Methods
    public void EnableObject()
    {
        m_IsEnabled = true;
        currentTintamarresque = m_TintamarresqueId;
    }
    public void DisableObject()
    {
        m_IsEnabled = false;
    }
    /// <summary>
    /// Hidden means raised by the image height plus 20; a zero duration snaps instead of tweening.
    /// </summary>
    public void ShowImage(bool show, float duration)
    {
        if (duration > 0f)
        {
            m_Image.rectTransform.DOLocalMoveY((show ? 0f : (m_Image.rectTransform.rect.height + 20f)), duration);
        }
        else
        {
            m_Image.rectTransform.localPosition = new Vector3(0f, (show ? 0f : (m_Image.rectTransform.rect.height + 20f)), 0f);
        }
    }
    public void Init(TintamarresqueObject tintamarresqueObject, int id)
    {
        // The id is the card's index in the game's list and is used to look up its entry.
        m_TintamarresqueId = id;
        m_Tintamarresque = tintamarresqueObject;
        m_Image.sprite = tintamarresqueObject.sprite;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!MiniGameTintamarresque.instance.isPause && !GameSettings.IsEasyModeEnabled())
            if (eventData.pressPosition.y - 75 > eventData.position.y)
            {
                AudioController.PlaySound("tintamaresque_zoom");
                MiniGameTintamarresque.instance.LoadTintamarresque(this);
            }
        if (!MiniGameTintamarresque.instance.isPause)
        {
            MiniGameTintamarresque.instance.scrollRect.OnDrag(eventData);
        }
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!MiniGameTintamarresque.instance.isPause && MiniGameTintamarresque.instance.scrollRect.dragAllow)
        {
            MiniGameTintamarresque.instance.scrollRect.OnBeginDrag(eventData);
        }
    }

    /// <summary>
    /// Unlike the other handlers, forwarded with no pause or dragAllow check.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        MiniGameTintamarresque.instance.scrollRect.OnEndDrag(eventData);
    }

    public void OnScroll(PointerEventData eventData)
    {
        if (MiniGameTintamarresque.instance.scrollRect.dragAllow)
        {
            MiniGameTintamarresque.instance.scrollRect.OnScroll(eventData);
        }
    }

    /// <summary>
    /// A plain press selects the card at once while the game is not paused.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!MiniGameTintamarresque.instance.isPause)
        {
            AudioController.PlaySound("tintamaresque_zoom");
            MiniGameTintamarresque.instance.LoadTintamarresque(this);
        }
    }

    #endregion
}
