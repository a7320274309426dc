/*
 * Clicking this object's collider triggers the wardrobe mini-game's photo.
 */
using UnityEngine;

public class ButtonCreatePhotoWardrobe : MonoBehaviour
{
    
    void OnMouseDown()
    {
        MiniGameWardrobe.instance.DoPhoto();
    }
}
