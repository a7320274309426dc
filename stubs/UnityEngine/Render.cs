// Stand-in for the Unity engine's cameras, renderers, textures, GL drawing, sound,
// animation and 2D colliders. Nothing is drawn on a screen: textures hold real pixels,
// sounds are logged with their length, animators record what they are told to play.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }
        public static Camera[] allCameras
        {
            get { return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray(); }
        }
        public static int allCamerasCount { get { return allCameras.Length; } }

        float pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        float pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public float aspect { get { return pixelWidth / pixelHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z));
        }
        /// <summary>
        /// Treats every camera as orthographic and unrotated, and adds v.z to the camera's z. Unity
        /// also handles perspective cameras and rotation, and reads z as the distance along the
        /// view.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2f * orthographicSize, c.z + v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - c.y) / (2f * orthographicSize) + 0.5f, w.z - c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
        public Color color = Color.white;
        public Texture mainTexture;
        /// <summary>
        /// Fixed at 1 in this stub. In Unity it is the number of passes in the material's shader.
        /// </summary>
        public int passCount { get { return 1; } }
        public Material() { }
        public void SetFloat(string property, float value) { m_Properties[property] = value; }
        public void SetTexture(string property, Texture value) { m_Properties[property] = value; }
        public bool SetPass(int pass) { GL.s_Material = this; return true; }
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }
        /// <summary>
        /// Here the bounds come only from the transform's position and scale. Unity's renderer
        /// bounds enclose the drawn mesh or sprite in world space, rotation included.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                Bounds b = sprite.bounds;
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(b.center), new Vector3(Math.Abs(b.size.x * s.x), Math.Abs(b.size.y * s.y), 0));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        [SerializeField] string m_Text = "";
        public string text
        {
            get { return m_Text; }
            set { if (m_Text != value) { m_Text = value; Engine.Log("text", Engine.PathOf(transform) + " = " + value); } }
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }

        /// <summary>A blank placeholder of the given size in pixels (the host's stand-in for missing art).</summary>
        public static Sprite Blank(string name, int width = 100, int height = 100)
        {
            Sprite s = Create(new Texture2D(width, height) { name = name }, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }

        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
                Vector3 center = new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0);
                return new Bounds(center, size);
            }
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { ARGB32, RGBA32, RGB24 }

    /// <summary>A texture with real pixels, row by row from the bottom left.</summary>
    public class Texture2D : Texture
    {
        internal Color[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// The format and mipChain arguments are ignored. Pixels are kept as Color values and start
        /// white.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white;
        }

        public Color GetPixel(int x, int y)
        {
            return m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }
        public void SetPixel(int x, int y, Color c)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = c;
        }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) result[j * blockWidth + i] = GetPixel(x + i, y + j);
            return result;
        }
        public void SetPixels(Color[] colors) { Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length)); }
        /// <summary>
        /// Both are empty because SetPixel writes straight into the array that GetPixel reads. In
        /// Unity, Apply uploads pixel changes to the GPU and Compress converts the texture to a
        /// compressed format.
        /// </summary>
        public void Apply(bool updateMipmaps = true) { }
        public void Compress(bool highQuality) { }

        /// <summary>Copies pixels from the active render texture.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            // With no active render texture this stub copies nothing, whereas Unity reads from the
            // screen.
            if (rt == null) return;
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    SetPixel(destX + i, destY + j, rt.GetPixel((int)source.x + i, (int)source.y + j));
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = GetPixel(x, y);
                    foreach (float v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.Clamp(Mathf.RoundToInt(v * 255), 0, 255));
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new MemoryStream();
            foreach (int v in new[] { width, height }) header.Write(BigEndian(v), 0, 4);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", header.ToArray());
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(uint v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
        static byte[] BigEndian(int v) { return BigEndian((uint)v); }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length), 0, 4);
            s.Write(typed, 0, typed.Length);
            s.Write(BigEndian(~crc), 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        internal readonly Color[] m_Pixels;
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
        }
        internal Color GetPixel(int x, int y)
        {
            return x >= 0 && y >= 0 && x < width && y < height ? m_Pixels[y * width + x] : Color.clear;
        }
    }

    /// <summary>Immediate-mode drawing: quads fill the active render texture with the colour times the material's texture, blended by alpha.</summary>
    public static class GL
    {
        public const int QUADS = 7;
        internal static Material s_Material;
        static UnityEngine.Color s_Color = UnityEngine.Color.white;
        static Vector2 s_TexCoord;
        static readonly List<KeyValuePair<Vector3, Vector2>> s_Vertices = new List<KeyValuePair<Vector3, Vector2>>();

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        /// <summary>
        /// The mode is ignored, and the matrix calls above do nothing. End treats every four
        /// vertices as one axis-aligned rectangle spanning their minimum and maximum, in 0 to 1
        /// coordinates of the active render texture. Unity draws the primitive the mode names.
        /// </summary>
        public static void Begin(int mode) { s_Vertices.Clear(); }
        public static void Color(Color c) { s_Color = c; }
        public static void TexCoord2(float x, float y) { s_TexCoord = new Vector2(x, y); }
        public static void Vertex3(float x, float y, float z) { s_Vertices.Add(new KeyValuePair<Vector3, Vector2>(new Vector3(x, y, z), s_TexCoord)); }

        public static void Clear(bool clearDepth, bool clearColor, UnityEngine.Color backgroundColor)
        {
            RenderTexture rt = RenderTexture.active;
            if (rt != null && clearColor) for (int i = 0; i < rt.m_Pixels.Length; i++) rt.m_Pixels[i] = backgroundColor;
        }

        /// <summary>
        /// Draws nothing without an active render texture and always alpha-blends. Unity draws to
        /// the screen in that case and blends as the material's shader says.
        /// </summary>
        public static void End()
        {
            RenderTexture rt = RenderTexture.active;
            for (int q = 0; rt != null && q + 3 < s_Vertices.Count; q += 4)
            {
                var quad = s_Vertices.Skip(q).Take(4).ToList();
                float x0 = quad.Min(v => v.Key.x), x1 = quad.Max(v => v.Key.x), y0 = quad.Min(v => v.Key.y), y1 = quad.Max(v => v.Key.y);
                float u0 = quad.Min(v => v.Value.x), u1 = quad.Max(v => v.Value.x), v0 = quad.Min(v => v.Value.y), v1 = quad.Max(v => v.Value.y);
                Texture2D tex = s_Material != null ? s_Material.mainTexture as Texture2D : null;
                UnityEngine.Color tint = s_Material != null ? s_Material.color * s_Color : s_Color;
                for (int py = Math.Max(0, (int)Math.Floor(y0 * rt.height)); py < Math.Min(rt.height, (int)Math.Ceiling(y1 * rt.height)); py++)
                    for (int px = Math.Max(0, (int)Math.Floor(x0 * rt.width)); px < Math.Min(rt.width, (int)Math.Ceiling(x1 * rt.width)); px++)
                    {
                        float fu = u0 + (u1 - u0) * (((px + 0.5f) / rt.width - x0) / (x1 - x0));
                        float fv = v0 + (v1 - v0) * (((py + 0.5f) / rt.height - y0) / (y1 - y0));
                        UnityEngine.Color src = tex == null ? tint : tint * tex.GetPixel((int)(fu * tex.width), (int)(fv * tex.height));
                        UnityEngine.Color dst = rt.m_Pixels[py * rt.width + px];
                        float a = src.a;
                        rt.m_Pixels[py * rt.width + px] = new UnityEngine.Color(src.r * a + dst.r * (1 - a), src.g * a + dst.g * (1 - a), src.b * a + dst.b * (1 - a), a + dst.a * (1 - a));
                    }
            }
            s_Vertices.Clear();
        }
    }

    public class AudioClip : Object
    {
        /// <summary>The length of the blank placeholder clips the stand-in gives for missing sounds.</summary>
        public static float placeholderLength = 1f;
        public float length { get; private set; }
        /// <summary>
        /// Public here. Unity clips have no public constructor and are made with AudioClip.Create.
        /// </summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float m_EndTime = -1f;

        public bool isPlaying { get { return m_EndTime >= 0 && (loop || Time.unscaledTime < m_EndTime); } }

        public void Play()
        {
            if (clip == null) return;
            m_EndTime = Time.unscaledTime + clip.length;
            Engine.Log(loop ? "music" : "sound", clip.name);
        }
        public void Stop()
        {
            if (isPlaying && clip != null) Engine.Log("stop", clip.name);
            m_EndTime = -1f;
        }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        public string state { get; private set; }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            state = stateName;
            Engine.Log("animation", Engine.PathOf(transform) + " plays " + stateName);
        }
    }

    public class Animation : Behaviour
    {
        public string playing { get; private set; }
        /// <summary>
        /// Always true here. Unity returns false when the named animation cannot be played.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            Engine.Log("animation", Engine.PathOf(transform) + " plays " + animation);
            return true;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); } }
        public bool OverlapPoint(Vector2 point) { return bounds.Contains(point); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// Scale is applied but rotation is ignored, unlike Unity's bounds, which enclose the
        /// rotated box.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }
}
