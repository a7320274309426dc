/*
 * Passes a click on this object's collider to MiniGameTintamarresque's DoPhoto.
 */
using UnityEngine;

public class ButtonCreatePhotoTintamaresque : MonoBehaviour
{

    void OnMouseDown()
    {
        MiniGameTintamarresque.instance.DoPhoto();
    }
}
