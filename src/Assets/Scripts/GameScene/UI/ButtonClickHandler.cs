/*
 * Base for button behaviours: Awake caches the Button and RectTransform and routes every click to
 * the virtual OnButtonClick, which subclasses override. A subclass that overrides Awake has to
 * call base.Awake, or its clicks are never wired.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FenveFen
{
    [RequireComponent(typeof(Button))]
    public class ButtonClickHandler : MonoBehaviour
    {
        protected Button button;
        protected RectTransform rectTransform;
        public bool center_pivot = true;

        protected virtual void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            button = GetComponent<Button>();

            // Add click event
            button.onClick.AddListener(OnButtonClick);

            Animator anim = GetComponent<Animator>();
            // Unscaled time keeps the button's animations playing while Time.timeScale is 0.
            if (anim != null) anim.updateMode = AnimatorUpdateMode.UnscaledTime;

            if (center_pivot)
            {
                // Moves the pivot to the middle without moving the rect, through the CenterPivot
                // extension.
                rectTransform.CenterPivot();
            }
        }

        protected virtual void OnButtonClick()
        {
        }
    }
}
