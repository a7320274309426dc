/*
 * Photos in the album game are dragged through MiniGameAlbum, whose isDragging flag blocks a
 * second drag at the same time. A right photo dropped inside the free place whose id matches fills
 * it, hides itself and advances the game's count. A wrong photo, or one dropped elsewhere, tweens
 * back to where its drag began.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A photo to drag into the album: a right one sticks on its place, a wrong one goes back
/// </summary>
public class AlbumDragPhoto : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private AlbumPhotoSprite m_Photo;
    private bool m_IsRight;
    private bool m_IsDragging;
    private bool m_IsPlaced;
    private Vector3 m_StartPosition;
    private Tween m_ReturnTween;

    #region Methods
    public void Init(int index)
    {
        InitPhoto(MiniGameAlbum.instance.currentSprites[index], true);
    }

    public void InitBad(int index)
    {
        InitPhoto(MiniGameAlbum.instance.currentBadSprites[index], false);
    }

    private void InitPhoto(AlbumPhotoSprite photo, bool isRight)
    {
        m_Photo = photo;
        m_IsRight = isRight;
        m_IsPlaced = false;
        GetComponent<Image>().sprite = photo.sprite;
    }

    private void PlacePhoto(AlbumPhoto place)
    {
        m_IsPlaced = true;
        place.FillPhoto(MiniGameAlbum.instance.photoDefaultMaterial);
        gameObject.SetActive(false);

        MiniGameAlbum.instance.activeCount++;
        // Winning is checked before paging: with maxCount 8, the fourth photo turns the page and
        // the eighth wins instead of paging.
        if (MiniGameAlbum.instance.activeCount == MiniGameAlbum.instance.maxCount)
            MiniGameAlbum.instance.WinGame();
        else if (MiniGameAlbum.instance.activeCount % 4 == 0)
            MiniGameAlbum.instance.NextPage();
    }
    #endregion

    #region Input
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (m_IsPlaced || MiniGameAlbum.instance.isDragging)
            return;

        m_IsDragging = true;
        MiniGameAlbum.instance.isDragging = true;
        // Grabbing a photo mid-return kills the tween and keeps the saved start, so it later
        // returns to its original spot rather than to a midway point.
        if (m_ReturnTween != null && m_ReturnTween.IsPlaying())
            m_ReturnTween.Kill();
        else
            m_StartPosition = transform.position;
        // Moving it to the last sibling draws it over the other photos while it is dragged.
        transform.SetAsLastSibling();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (m_IsDragging)
            MiniGameAlbum.instance.DragUpdate(gameObject);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!m_IsDragging)
            return;

        m_IsDragging = false;
        MiniGameAlbum.instance.isDragging = false;

        // Wrong photos get no place, so they return whatever the drop point.
        AlbumPhoto place = m_IsRight ? AlbumPhoto.Find(m_Photo.id) : null;
        if (place != null && !place.isFilled && RectTransformUtility.RectangleContainsScreenPoint(place.rectTransform, eventData.position, eventData.pressEventCamera))
        {
            MiniGameAlbum.instance.selectedPhoto = place;
            PlacePhoto(place);
        }
        else
        {
            m_ReturnTween = transform.DOMove(m_StartPosition, 0.3f);
        }
    }
    #endregion
}
