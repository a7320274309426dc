// Stand-in for the Unity engine's services: clock, saved preferences, log, application,
// screen, input, vibration, resources and scene management.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A simulated clock: it only moves when the host steps a frame.</summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void ResetClock()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    /// <summary>Saved preferences, kept in a file so progress outlives a run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_Path;

        /// <summary>The file the preferences live in (the host sets it; tests point it at an empty file).</summary>
        public static string path
        {
            get { return s_Path ?? (s_Path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "pig-studio", "prefs.txt")); }
            set { s_Path = value; s_Values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length < 3) continue;
                        s_Values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
                    }
                return s_Values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        /// <summary>Every saved key and value (for the host's prefs command).</summary>
        public static IEnumerable<KeyValuePair<string, object>> All { get { return Values.OrderBy(kv => kv.Key).ToList(); } }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
                + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log("log", Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogWarning(object message) { Engine.Log("warning", Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogError(object message) { Engine.Log("error", Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogException(Exception e) { Engine.Log("exception", e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()); }
    }

    public class UnityException : Exception { public UnityException(string message) : base(message) { } }

    public enum RuntimePlatform { Android, IPhonePlayer, WP8Player, WindowsEditor, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>
        /// A folder under the system temp path, not the game's data folder that Unity's property
        /// points to.
        /// </summary>
        public static string dataPath { get { return Path.Combine(Path.GetTempPath(), "pig-studio"); } }
        /// <summary>
        /// The address is only logged; Unity opens it in the browser or a matching app.
        /// </summary>
        public static void OpenURL(string url) { Engine.Log("url", url); }
        public static void Quit() { Engine.Log("quit", "application quits"); Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>
        /// fullscreen is ignored and the size changes at once, while in Unity the switch takes
        /// effect when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public class Display
    {
        public static Display main { get; } = new Display();
        public int renderingWidth { get { return Screen.width; } }
        public int renderingHeight { get { return Screen.height; } }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        internal static void Press(KeyCode key) { s_Pressed.Add(key); }
        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Pressed);
            s_Pressed.Clear();
        }
        internal static void Clear() { s_Pressed.Clear(); s_Down.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Handheld
    {
        public static void Vibrate() { Engine.Log("vibrate", "the device vibrates"); }
    }

    /// <summary>
    /// Loads assets by path: text from the game's Resources folder copied beside its build;
    /// the stand-in has no art and gives blank placeholders.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // A missing text file makes File.ReadAllText throw, where Unity's Resources.Load gives
            // null for a path with no asset.
            if (typeof(T) == typeof(TextAsset)) return (T)(Object)new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")));
            // Audio, sprites and textures come back as blank placeholders whatever the path, so
            // even a path with no asset gives a value; any other type gives null.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (typeof(T) == typeof(AudioClip)) return (T)(Object)new AudioClip(name, AudioClip.placeholderLength);
            if (typeof(T) == typeof(Sprite)) return (T)(Object)Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            if (typeof(T) == typeof(Texture2D)) return (T)(Object)new Texture2D(4, 4);
            return null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string m_Scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    /// <summary>Unity's serializer: defaults for serialized fields and the copies Instantiate makes.</summary>
    internal static class Serializer
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] result;
            if (s_Fields.TryGetValue(type, out result)) return result;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(Flags).Where(f => !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                    && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))));
            return s_Fields[type] = list.ToArray();
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsArray && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        /// <summary>Unset serialized fields get what Unity's loader gives them: "", empty arrays and lists, new serializable objects.</summary>
        internal static void InitDefaults(object obj, int depth = 0)
        {
            if (depth > 6) return;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                object v = f.GetValue(obj);
                Type t = f.FieldType;
                if (v == null)
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (IsList(t) || IsSerializableClass(t)) v = Activator.CreateInstance(t, true);
                    else continue;
                    f.SetValue(obj, v);
                }
                if (IsSerializableClass(t)) InitDefaults(v, depth + 1);
            }
        }

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, CloneValue(f.GetValue(src), map));
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            Type t = v.GetType();
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            if (t.IsValueType || v is string) return v;
            if (map.TryGetValue(v, out mapped)) return mapped;
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map), i);
                return n;
            }
            if (IsList(t))
            {
                var list = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (object item in (System.Collections.IList)v) list.Add(CloneValue(item, map));
                return list;
            }
            // A field whose type is not serializable here, such as a Dictionary, keeps the same
            // instance in the copy, whereas Unity's Instantiate does not carry such a field over.
            if (!IsSerializableClass(t)) return v;
            object copy = Activator.CreateInstance(t, true);
            // The copy is recorded before its fields are filled, so shared references and cycles
            // stay shared in the copy; Unity's serializer writes plain classes inline, so two
            // fields naming one object get separate copies there.
            map[v] = copy;
            CopyFields(v, copy, map);
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static event Action<Scene> sceneUnloaded;
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveSceneName }; }
        /// <summary>
        /// mode is not passed on, so Additive gets no handling of its own here; in Unity it keeps
        /// the scenes already open loaded.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return Engine.LoadSceneAsync(sceneName); }
        internal static void RaiseUnloaded(string name) { if (sceneUnloaded != null) sceneUnloaded(new Scene { name = name }); }
        internal static void Clear() { sceneUnloaded = null; }
    }
}
