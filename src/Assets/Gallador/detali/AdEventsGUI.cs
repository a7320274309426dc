/*
 * Shows one toggle per ad network and ad kind, switched on and colored green when that ad is
 * ready, and off and red when not. OnEnable seeds the toggles from the ready states
 * AdEventsListener.Instance holds for each EventSource value, then subscribes MarkToggle to
 * OnAdEvent so later changes update them; OnDisable unsubscribes. Toggles are built lazily from
 * toggle_prefab under the holder for their kind.
 */
using System.Collections.Generic;
using FenveFen;
using UnityEngine;
using UnityEngine.UI;

public class AdEventsGUI : MonoBehaviour
{

    /// <summary>
    /// Needs a Toggle on its root; the first Text found among its children receives the network
    /// name as label.
    /// </summary>
    public GameObject toggle_prefab;

    public Transform banner_holder;
    public Transform native_holder;
    public Transform interstitial_holder;
    public Transform rewarded_holder;

    /// <summary>
    /// Keyed by GetKey; a null value means creation failed for that key, and it is never retried.
    /// </summary>
    private Dictionary<string, Toggle> toggles;

    void Awake()
    {
        toggles = new Dictionary<string, Toggle>();
    }

    void OnEnable()
    {
        var values = System.Enum.GetValues(typeof(AdEventsListener.EventSource));

        foreach (var value in values)
        {
            var eventSource = (AdEventsListener.EventSource)value;
            // Each entry pairs a network name with whether its ad of this kind is ready.
            var states = AdEventsListener.Instance.GetAdReady(eventSource);
            foreach (var state in states)
            {
                MarkToggle(state.Key, eventSource, state.Value);
            }
        }

        Subscribe();
    }

    void OnDisable()
    {
        Unsubscribe();
    }

    private void Subscribe()
    {
        AdEventsListener.OnAdEvent += MarkToggle;
    }

    private void Unsubscribe()
    {
        AdEventsListener.OnAdEvent -= MarkToggle;
    }

    private void MarkToggle(string net, AdEventsListener.EventSource src, bool available)
    {
        var key = GetKey(net, src);
        if(!toggles.ContainsKey(key))
        {
            toggles.Add(key, CreateToggle(net, GetParent(src)));
        }
        // Skips the update when no prefab, holder or Toggle component was available for this key.
        if(toggles[key] == null)
            return;

        toggles[key].isOn = available;
        if(toggles[key].targetGraphic)
            toggles[key].targetGraphic.color = available ? Color.green : Color.red;
    }

    private Transform GetParent(AdEventsListener.EventSource src)
    {
        var result = (Transform)null;
        switch (src)
        {
            case AdEventsListener.EventSource.Banner:
                result = banner_holder;
                break;
            case AdEventsListener.EventSource.Interstitial:
                result = interstitial_holder;
                break;
            case AdEventsListener.EventSource.Rewarded:
                result = rewarded_holder;
                break;
            case AdEventsListener.EventSource.Native:
                result = native_holder;
                break;
        }
        // Stays null for a kind with no case here, which makes CreateToggle return null.
        return result;
    }

    private string GetKey(string net, AdEventsListener.EventSource src)
    {
        // For example, network X with Banner gives the key X_Banner.
        return net + "_" + src.ToString();
    }

    private Toggle CreateToggle(string label, Transform parent)
    {
        var result = (Toggle)null;

        if(toggle_prefab != null && parent != null)
        {
            var go = Instantiate(toggle_prefab, parent.position, parent.rotation) as GameObject;
            go.SetActive(true);
            go.transform.SetParent(parent);
            // SetParent keeps the world scale, so local scale is reset here to let the toggle take
            // on the holder's scale.
            go.transform.localScale = Vector3.one;

            var text = go.GetComponentInChildren<Text>();
            if (text != null)
            {
                text.text = label;
            }

            // Null when the prefab root has no Toggle, which MarkToggle then treats like a failed
            // creation.
            result = go.GetComponent<Toggle>();
        }

        return result;
    }
}
