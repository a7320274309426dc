using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


// Component for adding sound effect playback to UI buttons
public class ButtonClickSound : MonoBehaviour
{
    string ClickSound = "Button - Click";

    // This is needed for disabling sounds
    // when other components take control over button sounds
    [HideInInspector]
    public bool enabled = true;

    void Awake()
    {
        // Get attached Button component
        Button button = GetComponent<Button>();
        if(button)
        {
            // Add click event
            button.onClick.AddListener(PlayOnCLick);
        }
        else
        {
            // Used only when there is no Button. The sound then plays on every value change, both
            // on and off, including changes made from code.
            Toggle toggle = GetComponent<Toggle>();
            if(toggle)
            {
                toggle.onValueChanged.AddListener(
                    delegate (bool param) {
                        PlayOnCLick();
                    });
            }
        }
    }

    // Play button click sound effect
    void PlayOnCLick()
    {
        if(enabled)
        {
            AudioController.PlaySound(ClickSound);
            // Vibration is gated by the same flag as the sound.
            Vibration.Vibrate(10);
        }
    }
}
