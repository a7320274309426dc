/*
 * Lets the player either scroll the wardrobe strip or drag a piece onto the character. The first
 * pointer move after a begin-drag picks the mode: a mostly sideways move hands the drag to the
 * strip's scroll rect, otherwise the piece's sprite hides and MiniGameWardrobe shows the dragged
 * item. On release over the character (or anywhere in easy mode), Drop wears the item. The slot
 * then shows whatever the character took off, or hides if nothing came off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A piece of clothes in the wardrobe strip
/// </summary>
public class WardrobeObject : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    #region Inspector
    [SerializeField]
    private Image m_WardrobeSprite;
    #endregion

    private WardrobeItem m_Item;
    /// <summary>
    /// Set at begin-drag and cleared by the first nonzero move, which decides between scrolling and
    /// dragging.
    /// </summary>
    private bool m_IsPressed;
    private bool m_IsDragging;
    private bool m_IsScrolling;

    #region Envelope
    public Image wardrobeSprite { get { return m_WardrobeSprite; } }

    public WardrobeItem item { get { return m_Item; } }

    /// <summary>
    /// Item shown while dragging
    /// </summary>
    protected virtual WardrobeItem dragItem { get { return m_Item; } }
    #endregion

    #region Methods
    public void Init(WardrobeItem item)
    {
        m_Item = item;
        m_WardrobeSprite.sprite = item.image;
    }

    /// <summary>
    /// Strip side of wearing: the slot takes the piece the character takes off
    /// </summary>
    public virtual void WearItem()
    {
        TakeOff(MiniGameWardrobe.instance.character.GetItem(m_Item.itemType));
    }

    /// <summary>
    /// Wear the piece on the character
    /// </summary>
    /// <returns>true if the character took it</returns>
    public bool Wear(bool useSound)
    {
        WardrobeItem oldItem = MiniGameWardrobe.instance.WearItem(m_Item, useSound);
        // A null result while the character's slot does not hold m_Item counts as refused, so the
        // strip piece stays. A null result with m_Item now on the character means the slot was
        // empty, and TakeOff hides this piece.
        if (oldItem == null && MiniGameWardrobe.instance.character.GetItem(m_Item.itemType) != m_Item)
            return false;

        TakeOff(oldItem);
        return true;
    }

    protected virtual void Drop()
    {
        Wear(true);
    }

    private void TakeOff(WardrobeItem oldItem)
    {
        if (oldItem != null)
        {
            Init(oldItem);
        }
        else
        {
            m_Item = null;
            gameObject.SetActive(false);
        }
    }

    private bool IsOnCharacter(Vector2 screenPosition)
    {
        // In easy mode the character's collider stays off and any drop is taken
        if (GameSettings.IsEasyModeEnabled())
            return true;

        Vector2 point = Camera.main.ScreenToWorldPoint(screenPosition);
        return MiniGameWardrobe.instance.character.GetComponent<BoxCollider2D>().OverlapPoint(point);
    }
    #endregion

    #region Input
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Ignored while the game is inactive, while the strip forbids dragging, or while another
        // piece is already being dragged.
        if (!MiniGame.isActive || !MiniGameWardrobe.instance.wardrobeScrollRect.dragAllow || MiniGameWardrobe.instance.isDragging)
            return;

        m_IsPressed = true;
        ChooseDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (m_IsPressed)
            ChooseDrag(eventData);

        if (m_IsScrolling)
            MiniGameWardrobe.instance.wardrobeScrollRect.OnDrag(eventData);
        else if (m_IsDragging)
            MiniGameWardrobe.instance.DragUpdate();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        m_IsPressed = false;
        if (m_IsScrolling)
        {
            m_IsScrolling = false;
            MiniGameWardrobe.instance.wardrobeScrollRect.OnEndDrag(eventData);
            return;
        }

        if (!m_IsDragging)
            return;

        m_IsDragging = false;
        if (IsOnCharacter(eventData.position))
            Drop();

        MiniGameWardrobe.instance.DragStop();
        // The sprite comes back even when TakeOff hid the whole object, so it is visible once the
        // slot is reused.
        m_WardrobeSprite.gameObject.SetActive(true);
    }

    /// <summary>
    /// Once the pointer moves: sideways scrolls the strip, otherwise the piece is taken
    /// </summary>
    private void ChooseDrag(PointerEventData eventData)
    {
        Vector2 delta = eventData.position - eventData.pressPosition;
        // A begin-drag can arrive before the pointer leaves the press point; a zero delta leaves
        // the choice to the next OnDrag.
        if (delta == Vector2.zero)
            return;

        m_IsPressed = false;
        // Ties go to dragging: a move of (5, 5) takes the piece, while (6, 5) scrolls.
        if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
        {
            m_IsScrolling = true;
            MiniGameWardrobe.instance.wardrobeScrollRect.OnBeginDrag(eventData);
        }
        else
        {
            m_IsDragging = true;
            m_WardrobeSprite.gameObject.SetActive(false);
            MiniGameWardrobe.instance.DragStart(dragItem);
        }
    }
    #endregion
}
