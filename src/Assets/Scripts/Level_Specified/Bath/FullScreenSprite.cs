/*
 * On enable, stretches the sprite to span the main orthographic camera's view along the flagged
 * axes; unflagged axes keep the scale saved in m_TempSize.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class FullScreenSprite : MonoBehaviour {

    [SerializeField]
    private bool m_ScaleX;
    [SerializeField]
    private bool m_ScaleY;

    private Vector2 m_TempSize;

	void OnEnable () 
    {
        SpriteRenderer tempSprite = GetComponent<SpriteRenderer>();
        m_TempSize = transform.localScale;

        transform.localScale = Vector3.one;
        float spriteWidth = tempSprite.sprite.bounds.size.x;
        float spriteHeight = tempSprite.sprite.bounds.size.y;
        float screenHeight = Camera.main.orthographicSize * 2f;
        // Example: orthographicSize 5 gives height 10; on a 1920×1080 screen the width is 10 /
        // 1080 × 1920 ≈ 17.8.
        float screenWidth = screenHeight / Screen.height * Screen.width;
        transform.localScale = new Vector3(m_ScaleX ? screenWidth / spriteWidth : m_TempSize.x, m_ScaleY ? screenHeight / spriteHeight : m_TempSize.y, 1);
    }	
}
