/*
 * Binds a toggle to one of three on/off settings in GameSettings. The toggle state is the inverse
 * of the setting: a checked toggle means the feature is off, so values are negated both when read
 * in SetValues and when written in OnValueChanged. Each enable reloads the toggle from
 * GameSettings, and a Music toggle deactivates itself in Awake.
 */
using UnityEngine;


namespace FenveFen
{
    public class AudioToggle : ToggleButton
    {
        public enum Toggles
        {
            Music, Sounds, Vibro
        }
        public Toggles ToggleType;
        /// <summary>
        /// False while SetValues pushes the stored setting into the toggle, so any OnValueChanged
        /// raised by SetToggle is ignored instead of writing the same value back.
        /// </summary>
        bool active;

        protected override void Awake()
        {
            base.Awake();

            if (ToggleType == Toggles.Music)
            {
                gameObject.SetActive(false);
            }
        }

        void OnEnable()
        {
            SetValues();
        }

        void SetValues()
        {
            active = false;
            bool param = false;
            switch (ToggleType)
            {
                case Toggles.Music:
                    param = !GameSettings.IsMusicEnabled();
                    break;

                case Toggles.Sounds:
                    param = !GameSettings.IsSoundsEnabled();
                    break;

                case Toggles.Vibro:
                    param = !GameSettings.IsVibroEnabled();
                    break;
            }

            SetToggle(param);
            active = true;
        }

        /// <summary>
        /// Example: switching a Sounds toggle on (param true) calls EnableSounds(false).
        /// </summary>
        protected override void OnValueChanged(bool param)
        {
            if (active)
            {
                switch (ToggleType)
                {
                    case Toggles.Music:
                        GameSettings.EnableMusic(!param);

                        break;

                    case Toggles.Sounds:
                        GameSettings.EnableSounds(!param);
                        break;

                    case Toggles.Vibro:
                        GameSettings.EnableVibro(!param);
                        break;

                }
            }
        }

    }

}
