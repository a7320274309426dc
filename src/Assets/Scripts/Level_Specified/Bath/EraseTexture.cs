/*
 * Lets the player rub out a UI image by dragging. Awake copies the inspector texture into a new
 * ARGB32 texture shown through a new sprite. Each drag maps the pointer to pixel coordinates,
 * clears a square there and rebuilds the sprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(Image))]
public class EraseTexture : MonoBehaviour,IDragHandler {

    [SerializeField]
    private Canvas m_Canvas;

    private Image m_Image;
    [SerializeField]
    private Texture2D m_CurrentTexture;
    private Texture2D m_Texture;

    private Vector2 m_LastPosition;

    private void Awake()
    {
        m_Image = GetComponent<Image>();

        m_Texture = new Texture2D(m_CurrentTexture.width, m_CurrentTexture.height, TextureFormat.ARGB32, false);

        // GetPixels needs m_CurrentTexture to be readable; pixels are cleared only in the copy,
        // never in the source texture.
        Color[] pixels = m_CurrentTexture.GetPixels(0, 0, m_Texture.width, m_Texture.height);
        m_Texture.SetPixels(pixels);
        m_Texture.Apply(false);

        m_Image.sprite = Sprite.Create(m_Texture, new Rect(0, 0, m_Texture.width, m_Texture.height), new Vector2(0.5f, 0.5f));
    }

    public void PaintTexture (Vector2 position)
    {
        // Clears a 20×20 block whose lower-left corner is the given pixel: (100, 40) clears x
        // 100–119 and y 40–59.
        for(int i = (int)position.x; i < (int)position.x + 20; i++)
        {
            for(int j = (int)position.y; j < (int)position.y + 20; j++)
            {
                m_Texture.SetPixel(i, j, Color.clear);
            }
        }

        m_Texture.Apply(false);
        
        // The previous sprite is destroyed before a new one wraps the edited texture, so repeated
        // drags don't accumulate sprites.
        Destroy(m_Image.sprite);
        m_Image.sprite = Sprite.Create(m_Texture, new Rect(0, 0, m_Texture.width, m_Texture.height), new Vector2(0.5f, 0.5f));
    }
    
    public void OnDrag (PointerEventData eventData)
    {
        Vector2 localPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Image.rectTransform, eventData.position, m_Canvas.worldCamera, out localPosition);
        Rect rect = m_Image.rectTransform.rect;
        // Local point to pixel: with rect x = -100, width 200 and a 512-wide texture, local x 0
        // gives (0 + 100) × 512 / 200 = 256.
        PaintTexture (new Vector2((localPosition.x - rect.x) * m_Texture.width / rect.width, (localPosition.y - rect.y) * m_Texture.height / rect.height));
    }
}
