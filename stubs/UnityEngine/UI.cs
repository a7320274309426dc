// Stand-in for the Unity engine's UI: RectTransform, Canvas, events, the EventSystems
// handler interfaces and the UnityEngine.UI components the scripts use. Nothing is drawn;
// the engine delivers taps and drags to the topmost raycast target at their point (Engine.Tap, Engine.Drag).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>A rectangle in its parent's rectangle. In the example's screen-space canvases world units are screen pixels.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);

        internal override void CopyFrom(Transform t) { base.CopyFrom(t); }

        RectTransform parentRect { get { return parent as RectTransform; } }

        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta;
                RectTransform p = parentRect;
                if (p != null) size += Vector2.Scale(p.rect.size, anchorMax - anchorMin);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        Vector2 AnchorReference()
        {
            RectTransform p = parentRect;
            if (p == null) return Vector2.zero;
            Rect r = p.rect;
            Vector2 a = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
            return new Vector2(r.x + r.width * a.x, r.y + r.height * a.y);
        }

        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorReference(); }
            set { Vector2 p = value + AnchorReference(); localPosition = new Vector3(p.x, p.y, localPosition.z); }
        }
        /// <summary>
        /// Read-only here. Unity's offsetMin can also be set.
        /// </summary>
        public Vector2 offsetMin { get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); } }

        /// <summary>The rectangle in world space (screen pixels on the example's canvases).</summary>
        internal Rect worldRect
        {
            get
            {
                Rect r = rect;
                Vector3 a = TransformPoint(new Vector3(r.xMin, r.yMin)), b = TransformPoint(new Vector3(r.xMax, r.yMax));
                return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
            }
        }
    }

    public static class RectTransformUtility
    {
        static Vector3 World(Vector2 screenPoint, Camera cam) { return cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint); }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Always true in this stub. Unity returns false when the screen point's ray misses the
            // rectangle's plane.
            localPoint = rect.InverseTransformPoint(World(screenPoint, cam));
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
        {
            return rect.worldRect.Contains((Vector2)World(screenPoint, cam));
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public float scaleFactor = 1f;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A call wired in the scene: the target's public method by name, with an optional argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
        public bool hasArgument;

        internal void Invoke(object dynamicArgument, bool dynamic)
        {
            if (target == null) return;
            MethodInfo[] named = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(x => x.Name == methodName).ToArray();
            MethodInfo m = named.FirstOrDefault(x => x.GetParameters().Length == (hasArgument || dynamic ? 1 : 0))
                ?? named.FirstOrDefault(x => !hasArgument && x.GetParameters().Length == 0); // a no-argument call on an event with an argument
            if (m == null) throw new MissingMethodException(target.GetType().Name, methodName);
            m.Invoke(target, hasArgument ? new[] { argument } : m.GetParameters().Length == 1 ? new[] { dynamicArgument } : new object[0]);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_Calls = new List<PersistentCall>();

        /// <summary>Wires a call as the scene file would (the host uses this).</summary>
        public void AddPersistentListener(Object target, string methodName) { m_Calls.Add(new PersistentCall { target = target, methodName = methodName }); }
        public void AddPersistentListener(Object target, string methodName, object argument)
        {
            m_Calls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true });
        }

        protected void InvokePersistent(object arg, bool dynamic)
        {
            foreach (PersistentCall call in m_Calls.ToList())
            {
                try { call.Invoke(arg, dynamic); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Listeners = new List<UnityAction>();
        /// <summary>
        /// There is no RemoveListener or RemoveAllListeners here, unlike Unity.
        /// </summary>
        public void AddListener(UnityAction call) { m_Listeners.Add(call); }
        public void Invoke()
        {
            InvokePersistent(null, false);
            foreach (UnityAction a in m_Listeners.ToList()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
        public void Invoke(T0 arg)
        {
            InvokePersistent(arg, true);
            foreach (UnityAction<T0> a in m_Listeners.ToList()) a(arg);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
        public Vector2 delta;
        public Camera pressEventCamera;
    }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public Sprite overrideSprite { get { return sprite; } set { sprite = value; } }
        public float fillAmount = 1f;
        public Material material;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public string text
        {
            get { return m_Text; }
            set { if (m_Text != value) { m_Text = value; Engine.Log("text", Engine.PathOf(transform) + " = " + value); } }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Checks only interactable. Unity's button also does nothing while it is not active
            // and enabled.
            if (interactable) m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group = value; if (m_IsOn && value != null) value.TurnOn(this); }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                if (!value && m_Group != null && !m_Group.allowSwitchOff && m_Group.IsOnlyOn(this)) return;
                m_IsOn = value;
                if (value && m_Group != null) m_Group.TurnOn(this);
                m_OnValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // As in Button here, only interactable is checked. Unity also needs the toggle to be
            // active and enabled.
            if (interactable) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        /// <summary>
        /// Finds members by searching the root's whole hierarchy, inactive objects included, for
        /// toggles pointing at this group. Unity keeps a list that toggles register with.
        /// </summary>
        Toggle[] Members() { return transform.root.gameObject.GetComponentsInChildren<Toggle>(true).Where(t => t.group == this).ToArray(); }
        internal bool IsOnlyOn(Toggle toggle) { return Members().All(t => t == toggle || !t.isOn); }
        internal void TurnOn(Toggle toggle)
        {
            bool was = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle t in Members()) if (t != toggle) t.isOn = false;
            allowSwitchOff = was;
        }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public float decelerationRate = 0.135f;
        public Vector2 velocity;

        public float horizontalNormalizedPosition
        {
            get { return Normalized(0); }
            set { SetNormalized(0, value); }
        }
        public float verticalNormalizedPosition
        {
            get { return Normalized(1); }
            set { SetNormalized(1, value); }
        }

        float Hidden(int axis)
        {
            RectTransform view = transform as RectTransform;
            float viewSize = view != null ? (axis == 0 ? view.rect.width : view.rect.height) : 0;
            return (axis == 0 ? content.rect.width : content.rect.height) - viewSize;
        }
        float Normalized(int axis)
        {
            float hidden = Hidden(axis);
            if (hidden <= 0) return 0;
            Vector2 p = content.anchoredPosition;
            return axis == 0 ? -p.x / hidden : 1f - p.y / hidden;
        }
        void SetNormalized(int axis, float value)
        {
            float hidden = Math.Max(0, Hidden(axis));
            Vector2 p = content.anchoredPosition;
            if (axis == 0) p.x = -value * hidden; else p.y = (1f - value) * hidden;
            content.anchoredPosition = p;
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        /// <summary>
        /// Moves the content by the raw drag delta with no clamping, elasticity or inertia, and
        /// never updates velocity. Unity's ScrollRect applies its movement type and inertia.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            Vector2 d = eventData.delta;
            content.anchoredPosition += new Vector2(horizontal ? d.x : 0, vertical ? d.y : 0);
        }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        /// <summary>
        /// Empty here. Unity's ScrollRect scrolls the content by the scroll delta.
        /// </summary>
        public virtual void OnScroll(PointerEventData eventData) { }
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth = -1;
        public float preferredHeight = -1;
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();

        /// <summary>Places the active children (the layout system does it before drawing).</summary>
        internal abstract void Arrange();

        protected IEnumerable<RectTransform> Children() { return transform.m_Children.OfType<RectTransform>().Where(c => c.gameObject.activeSelf).ToList(); }

        protected Rect Area { get { return ((RectTransform)transform).rect; } }

        /// <summary>Puts the child's upper left corner at the offset from the padded upper left corner.</summary>
        protected void Place(RectTransform child, Vector2 offset)
        {
            Vector2 size = child.rect.size;
            child.localPosition = new Vector3(Area.xMin + padding.left + offset.x + size.x * child.pivot.x,
                Area.yMax - padding.top - offset.y - size.y * (1 - child.pivot.y), child.localPosition.z);
        }
    }

    /// <summary>Children in a row.</summary>
    public class HorizontalLayoutGroup : LayoutGroup
    {
        public float spacing;

        /// <summary>
        /// Only positions children. Unity's horizontal layout can also size them from their layout
        /// elements and applies child alignment.
        /// </summary>
        internal override void Arrange()
        {
            float x = 0;
            foreach (RectTransform child in Children())
            {
                Place(child, new Vector2(x, 0));
                x += child.rect.width + spacing;
            }
        }
    }

    /// <summary>Cells in rows as wide as the rectangle holds.</summary>
    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;

        /// <summary>
        /// Children keep their own size here. Unity's GridLayoutGroup sets each child to cellSize.
        /// </summary>
        internal override void Arrange()
        {
            int columns = Math.Max(1, (int)((Area.width - padding.left - padding.right + spacing.x) / (cellSize.x + spacing.x)));
            int i = 0;
            foreach (RectTransform child in Children())
            {
                Place(child, new Vector2(i % columns * (cellSize.x + spacing.x), i / columns * (cellSize.y + spacing.y)));
                i++;
            }
        }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        /// <summary>
        /// Empty here. Unity's ContentSizeFitter resizes the rectangle to its preferred or minimum
        /// size on the axis.
        /// </summary>
        public virtual void SetLayoutVertical() { }
    }

    public class GraphicRaycaster : Behaviour { }
}
