using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A place in the album showing which photo belongs there
/// </summary>
public class AlbumPhoto : MonoBehaviour
{
    private static readonly Color m_HintColor = new Color(1f, 1f, 1f, 0.5f);
    private static List<AlbumPhoto> m_Places = new List<AlbumPhoto>();

    private AlbumPhotoSprite m_Photo;
    private bool m_IsFilled;
    private Image m_Image;

    #region Envelope
    public bool isFilled { get { return m_IsFilled; } }

    public RectTransform rectTransform { get { return transform as RectTransform; } }
    #endregion

    #region Methods
    public void InitPhoto(AlbumPhotoSprite photo)
    {
        m_Photo = photo;
        m_IsFilled = false;
        m_Image = GetComponent<Image>();
        m_Image.sprite = photo.sprite;
        m_Image.color = m_HintColor;

        m_Places.RemoveAll(x => x == null || x == this);
        m_Places.Add(this);
    }

    /// <summary>
    /// The right photo is stuck here
    /// </summary>
    public void FillPhoto(Material material)
    {
        m_IsFilled = true;
        m_Image.material = material;
        m_Image.color = Color.white;
    }

    /// <summary>
    /// Find the place of the photo
    /// </summary>
    public static AlbumPhoto Find(int photoId)
    {
        return m_Places.FindLast(x => x.m_Photo.id == photoId);
    }
    #endregion

    #region Monobehaviour
    private void OnDestroy()
    {
        m_Places.Remove(this);
    }
    #endregion
}
