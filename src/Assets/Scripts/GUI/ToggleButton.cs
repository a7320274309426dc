/*
 * Base for toggle widgets. Awake caches the Toggle and RectTransform and routes onValueChanged to
 * the virtual OnValueChanged for subclasses. It runs any Animator in unscaled time, so it still
 * animates when Time.timeScale is 0, and optionally centres the pivot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FenveFen
{
    public class ToggleButton : MonoBehaviour {

        protected ButtonClickSound clicker;

        protected Toggle toggle;
        protected RectTransform rectTransform;
        
        public bool center_pivot = true;

        protected virtual void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnValueChanged);

            clicker = GetComponent<ButtonClickSound>();

            Animator animator = GetComponent<Animator>();
            if (animator != null) // set toggle animator to be updated in unscaled time
                animator.updateMode = AnimatorUpdateMode.UnscaledTime;

            if (center_pivot) RectTransformUtils.CenterPivot(rectTransform);
        }

        protected virtual void OnValueChanged(bool val)
        {
        }

        /// <summary>
        /// Setting isOn raises onValueChanged at once if the value changes, so OnValueChanged runs
        /// while ButtonClickSound is disabled. The component is re-enabled afterwards, even if it
        /// was off before.
        /// </summary>
        protected void SetToggle(bool param)
        {
            EnableClicker(false);
            toggle.isOn = param;
            EnableClicker(true);
        }

        void EnableClicker(bool param)
        {
            if (clicker != null)
                clicker.enabled = param;
        }
    }
}
