/*
 * Fills this Image as SceneLoader reports load progress. Enabling resets the fill to 0 and
 * subscribes to OnLoadProgressChange, and disabling unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class LoadingIndicator : MonoBehaviour
{
    Image indicator;

    void Awake()
    {
        indicator = GetComponent<Image>();
    }

    void UpdateIndicator(float progress)
    {
        if(indicator!=null)
        {
            indicator.fillAmount = progress;
        }
    }

    void OnEnable()
    {
        UpdateIndicator(0f);
        FenveFen.SceneLoader.OnLoadProgressChange += UpdateIndicator;
    }

    void OnDisable()
    {
        FenveFen.SceneLoader.OnLoadProgressChange -= UpdateIndicator;
    }
}
