// Stand-in for DOTween's shortcut extensions (DG.Tweening): DOMove, DOScale, DORotate, DOLocalPath,
// DOColor, DOFade, DOOrthoSize... on Unity objects. Only the ones the game's scripts call.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return DOScale(t, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Vec(t, () => t.localScale, v => t.localScale = v, endValue, duration, false);
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec(t, () => t.position, v => t.position = v, endValue, duration, snapping);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Num(t, () => t.position.x, x => { Vector3 p = t.position; p.x = Snap(x, snapping); t.position = p; }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Num(t, () => t.position.y, y => { Vector3 p = t.position; p.y = Snap(y, snapping); t.position = p; }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Num(t, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = Snap(y, snapping); t.localPosition = p; }, endValue, duration);
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, false, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, true, endValue, duration, mode);
        }

        /// <summary>Moves in straight lines from where the transform is through the waypoints, at even speed by distance.</summary>
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            Vector3[] points = null;
            float[] lengths = null; // distance from the start to each point
            return new Tweener(t, duration, () =>
            {
                points = new Vector3[path.Length + 1];
                points[0] = t.localPosition;
                Array.Copy(path, 0, points, 1, path.Length);
                lengths = new float[points.Length];
                for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }, k => t.localPosition = PointAt(points, lengths, k));
        }

        public static Tweener DOColor(this Image image, Color endValue, float duration)
        {
            return Col(image, () => image.color, c => image.color = c, endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer renderer, Color endValue, float duration)
        {
            return Col(renderer, () => renderer.color, c => renderer.color = c, endValue, duration);
        }

        public static Tweener DOFade(this Image image, float endValue, float duration)
        {
            return Num(image, () => image.color.a, a => { Color c = image.color; c.a = a; image.color = c; }, endValue, duration);
        }

        public static Tweener DOOrthoSize(this Camera camera, float endValue, float duration)
        {
            return Num(camera, () => camera.orthographicSize, v => camera.orthographicSize = v, endValue, duration);
        }

        // One value from its value at the tween's first run (from) to the end value; k is the eased share.
        static Tweener To<T>(UnityEngine.Object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T from = default(T);
            return new Tweener(target, duration, () => from = get(), k => set(lerp(from, end, k)));
        }

        static Tweener Num(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration)
        {
            return To(target, get, set, end, duration, (a, b, k) => a + (b - a) * k);
        }

        static Tweener Vec(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool snapping)
        {
            return To(target, get, v => set(snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v),
                end, duration, (a, b, k) => a + (b - a) * k);
        }

        static Tweener Col(UnityEngine.Object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            return To(target, get, set, end, duration,
                (a, b, k) => new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k));
        }

        // Fast: each angle turns the short way; FastBeyond360: the whole difference, so 720 makes two turns.
        static Tweener Rotate(Transform t, bool local, Vector3 end, float duration, RotateMode mode)
        {
            Vector3 from = Vector3.zero, delta = Vector3.zero;
            return new Tweener(t, duration, () =>
            {
                from = local ? t.localEulerAngles : t.eulerAngles;
                delta = end - from;
                if (mode == RotateMode.Fast) delta = new Vector3(Shortest(delta.x), Shortest(delta.y), Shortest(delta.z));
            }, k =>
            {
                Quaternion q = Quaternion.Euler(from + delta * k);
                if (local) t.localRotation = q;
                else t.rotation = q;
            });
        }

        static float Shortest(float angle)
        {
            angle %= 360f;
            if (angle > 180f) angle -= 360f;
            else if (angle < -180f) angle += 360f;
            return angle;
        }

        static float Snap(float v, bool snapping) { return snapping ? MathF.Round(v) : v; }

        static Vector3 PointAt(Vector3[] points, float[] lengths, float k)
        {
            int last = points.Length - 1;
            float total = lengths[last];
            if (total <= 0f) return points[last];
            float s = k * total;
            int i = 1;
            while (i < last && s > lengths[i]) i++;
            float segment = lengths[i] - lengths[i - 1];
            float u = segment > 0f ? (s - lengths[i - 1]) / segment : 1f;
            return points[i - 1] + (points[i] - points[i - 1]) * u;
        }
    }
}
