/*
 * When this trigger collider touches one tagged MapBorders, it tells the shared MiniGameMap
 * instance to change direction.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class MapBorder : MonoBehaviour {

    private void OnTriggerEnter2D (Collider2D other)
    {
        if(other.CompareTag("MapBorders"))
        {
            MiniGameMap.instance.ChangeDirection();
        }
    }
}
