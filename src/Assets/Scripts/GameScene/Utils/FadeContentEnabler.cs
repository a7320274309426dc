/*
 * Hides this object's children each time it is enabled and shows them again once SceneLoader
 * reports progress above zero. It listens for progress only while enabled.
 */
using UnityEngine;

public class FadeContentEnabler : MonoBehaviour
{
    /// <summary>
    /// Snapshot of the direct children taken in Awake; children added later are never switched.
    /// </summary>
    GameObject[] children;

    void Awake()
    {
        // Parse children
        children = new GameObject[transform.childCount];
        for(int i = 0; i < children.Length; i++)
        {
            children[i] = transform.GetChild(i).gameObject;
        }
    }

    void OnEnable()
    {
        EnableChildren(false);
        FenveFen.SceneLoader.OnLoadProgressChange += OnLoadProgressChange;
    }

    void OnDisable()
    {
        FenveFen.SceneLoader.OnLoadProgressChange -= OnLoadProgressChange;
    }

    void OnLoadProgressChange(float progress)
    {
        // Every positive report re-activates the children; reports of 0 or less change nothing.
        if (progress > 0f) EnableChildren(true);
    }

    void EnableChildren(bool param)
    {
        for (int i = 0; i < children.Length; i++)
        {
            children[i].SetActive(param);
        }
    }
}
