/*
 * Spins a sprite continuously while pulsing its scale between minScale and maxScale through
 * chained tweens, fading its alpha in step with each pulse.
 */
using DG.Tweening;
using UnityEngine;

public class Blick : MonoBehaviour
{
    public float minScale;
    public float maxScale;
    public float speedRotation;
    public float speedView;
    public float time;
    public SpriteRenderer sr;
    public delegate void Scailing();

    void Start()
    {

        transform.DOScale(maxScale, time).OnComplete(Scale);
        
    }

    /// <summary>
    /// Each finished tween starts one in the opposite direction and negates speedView, so alpha
    /// moves one way while the sprite grows and the other way while it shrinks.
    /// </summary>
    public void Scale()
    {
        if (transform.localScale.x >= maxScale)
        {
            transform.DOScale(minScale,time).OnComplete(Scale);
            speedView = -speedView;
        }
        else
        {
            transform.DOScale(maxScale, time).OnComplete(Scale);
            speedView = -speedView;
        }
    }

    void Update()
    {
        transform.Rotate(Vector3.forward*speedRotation*Time.deltaTime);
        // Clamps alpha to the 0 to 1 range and forces the colour to white.
        if ((sr.color.a + (speedView * Time.deltaTime))< 0)
        {
            sr.color = new Color(1, 1, 1, 0);
        }
        else if ((sr.color.a + (speedView * Time.deltaTime)) > 1)
        {
            sr.color = new Color(1, 1, 1, 1);
        }
        else
        {
        sr.color = new Color(1,1,1,sr.color.a+(speedView*Time.deltaTime));
        }
    }
}
