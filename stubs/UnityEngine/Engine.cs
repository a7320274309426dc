// Stand-in for the Unity engine's player loop: the host (example program or a test) drives it.
// Not part of Unity's API: it is how the host registers scenes, steps frames and delivers input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>Called once a frame after Update and the coroutines (tweens and skeletons advance here).</summary>
        public static event Action OnTick;
        /// <summary>Called by Reset: stand-ins clear their static state.</summary>
        public static event Action OnReset;
        /// <summary>Everything the game shows the player: "kind: text".</summary>
        public static readonly List<string> Logged = new List<string>();
        public static Action<string> Output;
        public static bool QuitRequested;

        public const string DontDestroyScene = "DontDestroyOnLoad";
        internal static string ActiveSceneName = "";
        internal static bool s_BuildingPrefab;
        static int s_Deferring;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Action>> s_Invokes = new List<KeyValuePair<float, Action>>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly List<AsyncOperation> s_PendingLoads = new List<AsyncOperation>();
        static readonly HashSet<Component> s_Awoken = new HashSet<Component>();
        static readonly HashSet<Component> s_Started = new HashSet<Component>();
        static readonly HashSet<Component> s_Enabled = new HashSet<Component>();
        static HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Log(string kind, string text)
        {
            string line = kind + ": " + text;
            Logged.Add(line);
            if (Output != null) Output(line);
        }

        #region Scenes
        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        /// <summary>Builds a prefab: objects made inside are kept out of the scene until instantiated.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = s_BuildingPrefab;
            s_BuildingPrefab = true;
            try { return build(); }
            finally { s_BuildingPrefab = was; }
        }

        /// <summary>Unloads the scene (all but the objects kept with DontDestroyOnLoad), builds the named one and wakes it.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!s_Scenes.TryGetValue(name, out build)) throw new ArgumentException("No scene named " + name);
            foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null && g.m_Scene != DontDestroyScene).ToList())
                DestroyNow(go);
            if (ActiveSceneName != "") SceneManagement.SceneManager.RaiseUnloaded(ActiveSceneName);
            ActiveSceneName = name;
            Log("scene", name);
            var before = new HashSet<GameObject>(s_Objects);
            s_Deferring++;
            try { build(); }
            finally { s_Deferring--; }
            foreach (GameObject go in s_Objects.Where(g => !before.Contains(g) && g.transform.parent == null).ToList())
                Wake(go);
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { m_Scene = name };
            s_PendingLoads.Add(op);
            return op;
        }

        public static IEnumerable<GameObject> AllObjects() { return s_Objects.ToList(); }

        /// <summary>The root objects of the active scene and those kept alive, in creation order.</summary>
        public static IEnumerable<GameObject> Roots()
        {
            return s_Objects.Where(g => g.transform.parent == null && !g.m_IsPrefab).ToList();
        }

        /// <summary>Finds an object by path: names separated by '/', or '#n' for the n-th child.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject root in Roots().Reverse())
            {
                if (root.name != parts[0]) continue;
                Transform t = root.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    int n;
                    t = parts[i].StartsWith("#") && int.TryParse(parts[i].Substring(1), out n)
                        ? (n < t.childCount ? t.GetChild(n) : null)
                        : t.m_Children.FirstOrDefault(c => c.name == parts[i]);
                }
                if (t != null) return t.gameObject;
            }
            return null;
        }

        public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
        #endregion

        #region Lifecycle
        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            // Inside a scene build or an Instantiate (s_Deferring above zero) a new component gets
            // no Awake or OnEnable until the build ends and its root is woken. Unity calls them
            // inside AddComponent at once.
            if (s_Deferring == 0 && c.gameObject.activeInHierarchy) WakeComponent(c);
        }

        static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToList()) WakeComponent(c);
            foreach (Transform child in go.transform.m_Children.ToList()) Wake(child.gameObject);
        }

        static void WakeComponent(Component c)
        {
            if (c.m_Destroyed || !c.gameObject.activeInHierarchy) return;
            if (s_Awoken.Add(c)) Call(c, "Awake");
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && c.gameObject.activeInHierarchy && s_Enabled.Add(c)) Call(c, "OnEnable");
        }

        static void Sleep(GameObject go)
        {
            foreach (Component c in go.m_Components.ToList())
                if (s_Enabled.Remove(c)) Call(c, "OnDisable");
            foreach (Transform child in go.transform.m_Children.ToList())
                if (child.gameObject.m_ActiveSelf) Sleep(child.gameObject);
            s_Coroutines.RemoveAll(r => r.m_Owner.gameObject == go);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.m_IsPrefab) return;
            if (nowActive) { if (s_Deferring == 0) Wake(go); }
            else Sleep(go);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (value) { if (s_Deferring == 0) WakeComponent(b); }
            else if (s_Enabled.Remove(b)) Call(b, "OnDisable");
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = obj as Component;
                if (c == null) { obj.m_Destroyed = true; return; }
                if (s_Enabled.Remove(c)) Call(c, "OnDisable");
                if (s_Awoken.Contains(c)) Call(c, "OnDestroy");
                Forget(c);
                c.gameObject.m_Components.Remove(c);
                return;
            }
            if (go.activeInHierarchy) Sleep(go);
            DestroyTree(go);
            if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToList())
                if (s_Awoken.Contains(c)) Call(c, "OnDestroy");
            foreach (Transform child in go.transform.m_Children.ToList()) DestroyTree(child.gameObject);
            foreach (Component c in go.m_Components) Forget(c);
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            s_Awoken.Remove(c);
            s_Started.Remove(c);
            s_Enabled.Remove(c);
            s_Coroutines.RemoveAll(r => r.m_Owner == c);
        }

        /// <summary>Destroys everything, kept-alive objects included, and clears the engine's state (tests start here).</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            s_PendingLoads.Clear();
            s_Touching.Clear();
            Logged.Clear();
            QuitRequested = false;
            ActiveSceneName = "";
            Time.ResetClock();
            Input.Clear();
            Screen.SetResolution(1920, 1080, true);
            RenderTexture.active = null;
            SceneManagement.SceneManager.Clear();
            if (OnReset != null) OnReset();
        }
        #endregion

        #region Messages
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The message method declared closest to the object's own type, private or not.</summary>
        static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            MethodInfo m;
            if (s_Methods.TryGetValue((type, name, parameters), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters && !x.IsGenericMethod);
            s_Methods[(type, name, parameters)] = m;
            return m;
        }

        internal static bool Call(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour)) return false;
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null) StartCoroutine((MonoBehaviour)c, routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void Send(GameObject go, string name)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToList()) received |= Call(c, name);
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static void Broadcast(string name, Func<MonoBehaviour, bool> where = null)
        {
            foreach (GameObject go in s_Objects.ToList())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToList())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_Destroyed && s_Enabled.Contains(mb) && (where == null || where(mb))) Call(mb, name);
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string name, float delay)
        {
            s_Invokes.Add(new KeyValuePair<float, Action>(Time.time + delay, () => { if (!owner.m_Destroyed) Call(owner, name); }));
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>Runs the coroutine until it yields something to wait for.</summary>
        static void Advance(Coroutine co)
        {
            while (true)
            {
                if (co.m_Stack.Count == 0) { co.m_Done = true; s_Coroutines.Remove(co); return; }
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_Done = true; s_Coroutines.Remove(co); return; }
                if (!more) { co.m_Stack.Pop(); continue; }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { co.m_Stack.Push(nested); continue; }
                WaitForSeconds w = y as WaitForSeconds;
                if (w != null) co.m_Waiting = Time.time + w.m_Seconds;
                else if (y is YieldInstruction) co.m_Waiting = y;
                else co.m_Waiting = Time.frameCount;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Waiting;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is int) return Time.frameCount > (int)w;
            if (w is float) return Time.time >= (float)w;
            Coroutine nested = w as Coroutine;
            if (nested != null) return nested.m_Done;
            AsyncOperation op = w as AsyncOperation;
            if (op != null) return op.isDone;
            return true;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToList())
                if (s_Coroutines.Contains(co) && Ready(co, endOfFrame)) Advance(co);
        }
        #endregion

        #region Frames
        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
        public static void Step(float dt = 1f / 30f)
        {
            Time.Advance(dt);
            foreach (GameObject go in s_Objects.ToList())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToList())
                    if (c is MonoBehaviour && s_Enabled.Contains(c) && s_Started.Add(c)) Call(c, "Start");
            }
            // FixedUpdate runs exactly once per step here, over the same dt as Update, unlike
            // Unity, which calls it on its own fixed timestep zero or more times a frame.
            Broadcast("FixedUpdate");
            // LateUpdate is never sent in this stub's frame, unlike Unity, which calls it on every
            // enabled behaviour after Update.
            Broadcast("Update");
            ResumeCoroutines(false);
            foreach (var inv in s_Invokes.Where(i => i.Key <= Time.time).ToList())
            {
                s_Invokes.Remove(inv);
                inv.Value();
            }
            if (OnTick != null) OnTick();
            Triggers();
            foreach (UI.LayoutGroup g in s_Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.m_Components.OfType<UI.LayoutGroup>()).ToList())
                if (g.enabled) g.Arrange();
            Render();
            ResumeCoroutines(true);
            // Objects passed to Destroy go only here, after Render and the end-of-frame
            // coroutines, unlike Unity, which removes them after the Update loop and before
            // rendering, so OnPostRender still sees them.
            foreach (Object o in s_PendingDestroy.ToList()) DestroyNow(o);
            s_PendingDestroy.Clear();
            Input.EndFrame();
            foreach (AsyncOperation op in s_PendingLoads.ToList())
            {
                // Any load pauses one step at progress 0.9 and then builds the scene synchronously
                // on the next step. In Unity a load holds at 0.9 only while allowSceneActivation
                // is false.
                if (op.progress < 0.9f) { op.progress = 0.9f; continue; }
                s_PendingLoads.Remove(op);
                LoadScene(op.m_Scene);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        /// <summary>Runs frames for the given (unscaled) seconds.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += dt) Step(dt);
        }

        static void Render()
        {
            foreach (Camera cam in Camera.allCameras)
            {
                RenderTexture.active = cam.targetTexture;
                foreach (Component c in cam.gameObject.m_Components.ToList())
                    if (s_Enabled.Contains(c)) Call(c, "OnPostRender");
            }
            RenderTexture.active = null;
        }

        static void Triggers()
        {
            var colliders = s_Objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.m_Components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // A pair counts as touching when either collider is a trigger and their bounds
                    // boxes overlap strictly. Unity also needs a Rigidbody2D on one side and tests
                    // the colliders' real shapes. Pairs of two non-triggers get no messages at all
                    // here, where Unity sends the OnCollision2D messages.
                    if ((a.isTrigger || b.isTrigger) && Overlap(a.bounds, b.bounds)) now.Add((a, b));
                }
            foreach (var pair in s_Touching.Where(p => !now.Contains(p)).ToList())
            {
                SendPair(pair.Item1, pair.Item2, "OnTriggerExit2D");
            }
            foreach (var pair in now.Where(p => !s_Touching.Contains(p)).ToList())
            {
                SendPair(pair.Item1, pair.Item2, "OnTriggerEnter2D");
            }
            // Only enter and exit are sent: OnTriggerStay2D never is, unlike Unity, which sends it
            // on every physics step while a pair keeps touching.
            s_Touching = now;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }

        static void SendPair(Collider2D a, Collider2D b, string message)
        {
            foreach (var side in new[] { (a, b), (b, a) })
            {
                if (side.Item1.m_Destroyed) continue;
                foreach (Component c in side.Item1.gameObject.m_Components.ToList()) Call(c, message, side.Item2);
            }
        }
        #endregion

        #region Input
        static Vector2 ScreenPoint(GameObject go)
        {
            if (go.transform is RectTransform) return go.transform.position;
            Camera cam = Camera.main;
            return cam != null ? (Vector2)cam.WorldToScreenPoint(go.transform.position) : Vector2.zero;
        }

        /// <summary>The topmost raycast target at the screen point, on a canvas whose GraphicRaycaster is enabled (what is later in the hierarchy draws on top).</summary>
        static GameObject UiHit(Vector2 at)
        {
            UI.Graphic hit = Roots().SelectMany(r => r.GetComponentsInChildren<UI.Graphic>())
                .LastOrDefault(g => g.raycastTarget && g.enabled && g.rectTransform != null && g.rectTransform.worldRect.Contains(at) && Raycasts(g.transform));
            return hit != null ? hit.gameObject : null;
        }

        static bool Raycasts(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() != null)
                {
                    UI.GraphicRaycaster raycaster = t.GetComponent<UI.GraphicRaycaster>();
                    return raycaster != null && raycaster.enabled;
                }
            return false;
        }

        /// <summary>The 2D collider at the screen point nearest the camera (canvas units are screen pixels): OnMouseDown goes to its object.</summary>
        static GameObject ColliderHit(Vector2 at)
        {
            Camera cam = Camera.main;
            Vector2 world = cam != null ? (Vector2)cam.ScreenToWorldPoint(at) : at;
            Collider2D hit = Roots().SelectMany(r => r.GetComponentsInChildren<Collider2D>()).Reverse()
                .Where(c => c.enabled && c.OverlapPoint(c.transform is RectTransform ? at : world))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
            return hit != null ? hit.gameObject : null;
        }

        /// <summary>Says where input at the named object went when it landed on none of it, or that nothing took it.</summary>
        static void Landed(string kind, GameObject named, params GameObject[] hits)
        {
            var taken = hits.Where(g => g != null).ToList();
            if (taken.Count == 0) Log("input", kind + " on " + PathOf(named.transform) + ": nothing takes it");
            else if (!taken.Any(g => Within(g.transform, named.transform)))
                Log("input", kind + " on " + PathOf(named.transform) + " goes to " + string.Join(", ", taken.Select(g => PathOf(g.transform))));
        }

        static bool Within(Transform t, Transform ancestor)
        {
            for (; t != null; t = t.parent) if (t == ancestor) return true;
            return false;
        }

        static GameObject Handler<T>(GameObject go)
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
                if (t.gameObject.m_Components.Any(c => c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled)))
                    return t.gameObject;
            return null;
        }

        static void Execute<T>(GameObject go, Action<T> action)
        {
            if (go == null) return;
            foreach (T h in go.m_Components.OfType<T>().ToList())
                if (!(h is Behaviour) || ((Behaviour)(object)h).isActiveAndEnabled)
                {
                    try { action(h); }
                    catch (Exception e) { Debug.LogException(e); }
                }
        }

        /// <summary>A tap at the object's screen point, as a player's finger gives it: pointer down, up and click to the topmost
        /// raycast target there and up to the handlers in its parents, mouse down to the collider there.</summary>
        public static void Tap(GameObject go) { Tap(go, ScreenPoint(go)); }
        public static void Tap(GameObject go, Vector2 at)
        {
            if (!go.activeInHierarchy) { Log("input", "not active: " + PathOf(go.transform)); return; }
            Input.mousePosition = at;
            GameObject hit = UiHit(at), body = ColliderHit(at);
            Landed("tap", go, hit, body);
            var data = new PointerEventData { position = at, pressPosition = at };
            Execute<IPointerDownHandler>(Handler<IPointerDownHandler>(hit), h => h.OnPointerDown(data));
            if (body != null)
                foreach (Component c in body.m_Components.ToList())
                    if (s_Enabled.Contains(c)) Call(c, "OnMouseDown");
            Execute<IPointerUpHandler>(Handler<IPointerUpHandler>(hit), h => h.OnPointerUp(data));
            Execute<IPointerClickHandler>(Handler<IPointerClickHandler>(hit), h => h.OnPointerClick(data));
        }

        /// <summary>A drag from one screen point to another, over some frames, taken by the topmost raycast target at the object's screen point.</summary>
        public static void Drag(GameObject go, Vector2 from, Vector2 to, int steps = 5)
        {
            if (!go.activeInHierarchy) { Log("input", "not active: " + PathOf(go.transform)); return; }
            GameObject hit = UiHit(ScreenPoint(go));
            Landed("drag", go, hit);
            var data = new PointerEventData { position = from, pressPosition = from };
            Input.mousePosition = from;
            Execute<IPointerDownHandler>(Handler<IPointerDownHandler>(hit), h => h.OnPointerDown(data));
            GameObject target = Handler<IDragHandler>(hit);
            Execute<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
            for (int i = 1; i <= steps; i++)
            {
                Step();
                Vector2 p = Vector2.Lerp(from, to, (float)i / steps);
                data.delta = p - data.position;
                data.position = p;
                Input.mousePosition = p;
                Execute<IDragHandler>(target, h => h.OnDrag(data));
            }
            Execute<IEndDragHandler>(target, h => h.OnEndDrag(data));
            Execute<IPointerUpHandler>(Handler<IPointerUpHandler>(hit), h => h.OnPointerUp(data));
        }

        public static void Key(KeyCode key) { Input.Press(key); }
        #endregion

        #region Clone
        /// <summary>Object.Instantiate: copies the object's tree; references inside point at the copies.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            s_Deferring++;
            GameObject copy;
            try
            {
                bool was = s_BuildingPrefab;
                s_BuildingPrefab = false;
                copy = CloneTree(root, map, pairs);
                s_BuildingPrefab = was;
                foreach (var p in pairs) Serializer.CopyFields(p.Key, p.Value, map);
                copy.name = root.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally { s_Deferring--; }
            // During a scene build the copy stays asleep until LoadScene wakes the new roots, so
            // code right after Instantiate sees no Awake yet. Unity runs Awake and OnEnable before
            // Instantiate returns.
            if (s_Deferring == 0) Wake(copy);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(src.name);
            copy.tag = src.tag;
            copy.layer = src.layer;
            copy.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = copy;
            foreach (Component c in src.m_Components)
            {
                Component n;
                if (c is Transform)
                {
                    if (c is RectTransform) copy.AddComponent(typeof(RectTransform));
                    n = copy.transform;
                }
                else
                {
                    n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.m_GameObject = copy;
                    copy.m_Components.Add(n);
                }
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map, pairs);
                cc.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(cc.transform);
            }
            return copy;
        }
        #endregion
    }
}
