/*
 * Slides this RectTransform between its local origin (hidden) and an offset of its own size times
 * slide_direction (shown). The optional Rotator turns 180 degrees in step, and ShowMenu toggles
 * between the two states. Init runs from Start, after Awake has cached the components. It collects
 * the LangToggle items under the child ScrollRect and places the panel according to
 * default_hidden. Opening the panel scrolls the list to the toggle for Languages.GetLanguage().
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

namespace FenveFen
{
    public class SlidingPanel : MonoBehaviour{

        protected bool sliderShown;
        protected bool isMoving = false;

        protected RectTransform Slider;
        public RectTransform Rotator;        
        ScrollRect scroller;

        [Tooltip("Set y = 1 to slide up or y = -1 to slide down")]
        public Vector2 slide_direction;
        public float sliderDeuration = 0.5f;

        Sequence seq;

        public LangToggle[] children;

        public bool default_hidden = true;

        void Awake()
        {
            Slider = GetComponent<RectTransform>();
            scroller = GetComponentInChildren<ScrollRect>();
        }

        public virtual void Init()
        {        
            if (scroller != null)
            {
                children = scroller.content.GetComponentsInChildren<LangToggle>(false);
            }
            else
                Debug.Log("Scroller is null, not lang panel");

            if (Rotator != null)
                Rotator.localRotation = Quaternion.identity;
             
            isMoving = false;

            sliderShown = !default_hidden;

            // Only a hidden start is positioned here. When default_hidden is false, the panel
            // keeps its laid-out position and counts as shown.
            if (Slider != null && default_hidden)
                Slider.localPosition = GetSlidingTarget(sliderShown, Slider);

        }

        void Start ()
        {
            Init();
        }

        public void ShowMenu()
        {
            // Killing without completing leaves the tweened objects where they are, so the new
            // sequence starts from the current spot.
            if (seq != null && isMoving)            
                seq.Kill(false);
            
            sliderShown = !sliderShown;

            if (sliderShown && scroller != null && children != null && children.Length > 0)
            {
                Languages.Language active_lang = Languages.GetLanguage();

                int active_item = -1;

                for (int i = 0; i < children.Length; i++)
                {
                    if (children[i].lang == active_lang)
                    {
                        active_item = i;
                        break;
                    }
                }

                if (active_item >= 0)
                    StartCoroutine(ScrollToActive(GetScrollPos(active_item)));
            }

            isMoving = true;

            seq = DOTween.Sequence();
            
            if (Rotator != null)
                seq.Join(Rotator.DOLocalRotate(sliderShown ? new Vector3(0, 0, 180) : Vector3.zero, sliderDeuration, RotateMode.Fast));

            if (Slider != null)
                seq.Join(Slider.DOLocalMove(GetSlidingTarget(sliderShown, Slider), sliderDeuration, true).SetEase(Ease.InOutBack));

            // The callback is appended after the joined tweens, so isMoving clears only when both
            // have finished.
            seq.AppendCallback(() => { isMoving = false; });
        }

        Vector2 GetSlidingTarget(bool show, RectTransform t)
        {
            // Example: a 200x400 panel with slide_direction (0, 1) targets (0, 400) when shown and
            // (0, 0) when hidden.
            return new Vector2(show ? t.rect.width * slide_direction.x : 0, show ? t.rect.height * slide_direction.y : 0);
        }

        float GetScrollPos(int active_item)
        {
            float scroll_position;

            // Maps the index to 0..1: with 5 children, item 2 gives 2 / 4 = 0.5. A list of one
            // child or none gives 1.
            if (children.Length <= 1)
                scroll_position = 1;
            else
                scroll_position = active_item / (children.Length - 1f);

            return scroll_position;
        }

        IEnumerator ScrollToActive(float pos)
        {
            yield return new WaitForEndOfFrame();

            // A vertical normalized position of 1 is the top, so it is inverted to put item 0 at
            // the top. Horizontally, 0 is already the left edge.
            if (scroller.vertical)
                scroller.verticalNormalizedPosition = 1f - pos;

            if (scroller.horizontal)
                scroller.horizontalNormalizedPosition = pos;
        }
    }
}
