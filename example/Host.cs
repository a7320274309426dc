// The example program: it plays the engine's part. It builds each scene's objects (what the
// scene files would hold), loads the first scene, runs frames on a simulated clock and reads
// a player's commands, printing what the game logs, plays, shows and opens.
using System;
using System.Globalization;
using System.Linq;
using FenveFen;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The simulated length of one frame, 1/30 of a second, used by every Engine.Step and
    /// Engine.Run call here.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// Printed once at start-up and again whenever a command's first word matches no case in Do.
    /// </summary>
    public const string Help = "commands: tap PATH [x y] | drag PATH x0 y0 x1 y1 | touch x y | key NAME | wait SECONDS | scene NAME | ls [PATH] | prefs | quit";

    /// <summary>Starts the game afresh: the engine's state cleared, the scenes registered, the first scene loaded.</summary>
    public static void Start(int seed = 1, string prefsPath = null, int width = 1920, int height = 1080, Action setup = null)
    {
        // The reset comes first, and the prefs path and setup action are applied after it, so both
        // are in place before any scene is built.
        Engine.Reset();
        if (prefsPath != null) PlayerPrefs.path = prefsPath;
        if (setup != null) setup();
        // The same seed gives the same UnityEngine.Random sequence on each start, which makes a
        // run repeatable.
        UnityEngine.Random.InitState(seed);
        Screen.SetResolution(width, height, true);
        World.Register();
        Engine.LoadScene(Scenes.MainMenu.ToString());
        // One step after the load lets the menu run a first frame before the first command is
        // read.
        Engine.Step(FrameTime);
    }

    static GameObject Find(string path)
    {
        GameObject go = Engine.Find(path);
        // The ArgumentException is caught by Main's loop and printed as "? no object at PATH".
        if (go == null) throw new ArgumentException("no object at " + path);
        return go;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse with a decimal point whatever the machine's locale
    /// is.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Runs one command line; false when the player quits.</summary>
    public static bool Do(string line)
    {
        // A null separator array splits on whitespace, and RemoveEmptyEntries drops the empty
        // tokens left by runs of spaces; blank lines and lines starting with '#' keep the session
        // going.
        string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return true;
        switch (a[0])
        {
            case "tap":
                // Both coordinates are needed for a positioned tap: "tap PATH 10" has only three
                // tokens, so it taps without a position.
                if (a.Length > 3) Engine.Tap(Find(a[1]), new Vector2(F(a[2]), F(a[3])));
                else Engine.Tap(Find(a[1]));
                Engine.Step(FrameTime);
                break;
            // Fewer than six tokens raise IndexOutOfRangeException, which Main catches and prints.
            case "drag": Engine.Drag(Find(a[1]), new Vector2(F(a[2]), F(a[3])), new Vector2(F(a[4]), F(a[5]))); Engine.Step(FrameTime); break;
            case "touch":
                // The mouse position is moved to the same point as the raised touch-down.
                Input.mousePosition = new Vector2(F(a[1]), F(a[2]));
                EasyTouch.RaiseTouchDown(F(a[1]), F(a[2]));
                Engine.Step(FrameTime);
                break;
            // The key name is parsed case-insensitively; an unknown name throws ArgumentException
            // from Enum.Parse.
            case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Engine.Step(FrameTime); break;
            case "wait": Engine.Run(F(a[1]), FrameTime); break;
            case "scene": Engine.LoadScene(a[1]); Engine.Step(FrameTime); break;
            // With no path, List(null) walks every root object.
            case "ls": List(a.Length > 1 ? Find(a[1]).transform : null); break;
            case "prefs":
                foreach (var kv in PlayerPrefs.All) Console.WriteLine("  " + kv.Key + " = " + kv.Value);
                break;
            case "quit": return false;
            default: Console.WriteLine(Help); break;
        }
        // A quit requested by the game itself ends the session just as the "quit" command does.
        return !Engine.QuitRequested;
    }

    static void List(Transform t)
    {
        if (t == null) foreach (GameObject root in Engine.Roots()) List(root.transform, 0);
        else List(t, 0);
    }

    static void List(Transform t, int depth)
    {
        Text text = t.GetComponent<Text>();
        TextMesh mesh = t.GetComponent<TextMesh>();
        // A UI Text is shown in preference to a TextMesh when an object has both.
        string shown = text != null ? " \"" + text.text + "\"" : mesh != null ? " \"" + mesh.text + "\"" : "";
        Vector3 s = t.localScale;
        // Only a scale other than one is printed, and only its x and y.
        if (s != Vector3.one) shown += string.Format(CultureInfo.InvariantCulture, " scale {0:0.###} x {1:0.###}", s.x, s.y);
        Image image = t.GetComponent<Image>();
        SpriteRenderer renderer = t.GetComponent<SpriteRenderer>();
        // An Image's sprite is preferred over a SpriteRenderer's.
        Sprite sprite = image != null ? image.sprite : renderer != null ? renderer.sprite : null;
        if (sprite != null && !string.IsNullOrEmpty(sprite.name)) shown += " sprite " + sprite.name;
        if (sprite != null && sprite.texture != null) shown += Transparent(sprite.texture);
        // Children are indented two spaces per level; "(inactive)" reflects the object's own
        // activeSelf flag, not its parents'.
        Console.WriteLine(new string(' ', 2 * depth) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + shown);
        for (int i = 0; i < t.childCount; i++) List(t.GetChild(i), depth + 1);
    }

    /// <summary>How many of the texture's pixels are transparent and their box, or nothing when none is.</summary>
    static string Transparent(Texture2D texture)
    {
        // The box starts inverted (x0 at the width, x1 at -1), so the first transparent pixel sets
        // both ends; one transparent pixel at (3, 5) gives "transparent 1 in x 3..3, y 5..5".
        int count = 0, x0 = texture.width, y0 = texture.height, x1 = -1, y1 = -1;
        for (int y = 0; y < texture.height; y++)
            for (int x = 0; x < texture.width; x++)
                if (texture.GetPixel(x, y).a == 0)
                {
                    count++;
                    x0 = Math.Min(x0, x); x1 = Math.Max(x1, x); y0 = Math.Min(y0, y); y1 = Math.Max(y1, y);
                }
        // An empty string means the texture has no fully transparent pixel.
        return count == 0 ? "" : " transparent " + count + " in x " + x0 + ".." + x1 + ", y " + y0 + ".." + y1;
    }

    public static int Main(string[] args)
    {
        // Without --seed, the tick count makes each run's randomness different.
        int seed = Environment.TickCount;
        int width = 1920, height = 1080;
        string prefs = null;
        string[] news = null;
        // Arguments are read as flag and value pairs; a trailing unpaired argument and unknown
        // flags with their values are skipped.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
            else if (args[i] == "--screen") { string[] wh = args[i + 1].Split('x'); width = int.Parse(wh[0]); height = int.Parse(wh[1]); }
            else if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--news") news = args[i + 1].Split('|');
        }
        // Each logged line is prefixed with unscaled time, seven wide with two decimals, as in "[
        // 1.50] text".
        Engine.Output = s => Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0,7:0.00}] {1}", Time.unscaledTime, s));
        Console.WriteLine(Help);
        // The news is posted from the setup action, so it runs after the engine reset inside
        // Start.
        Start(seed, prefs, width, height, () => { if (news != null) Push.PushService.Post(news[0], news[1], news[2], true, news[3]); });
        string line;
        // The loop ends at the end of input, when ReadLine returns null, or when Do returns false.
        while ((line = Console.ReadLine()) != null)
        {
            try { if (!Do(line)) break; }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        return 0;
    }
}
