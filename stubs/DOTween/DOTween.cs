// Stand-in for DOTween (DG.Tweening), a working replacement: Transform tweens stepped by Time.deltaTime from a hidden runner.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad }
    public enum PathType { CatmullRom }
    public enum PathMode { Full3D }
    public enum AxisConstraint { None }

    public class Tweener
    {
        UnityEngine.Object target;
        float duration, time;
        Action<float> apply;
        Ease ease = Ease.OutQuad;
        Action onComplete;
        bool done;

        internal Tweener(UnityEngine.Object target, float duration) { this.target = target; this.duration = duration; }

        internal Tweener Go(Action<float> apply)
        {
            this.apply = apply;
            if (duration <= 0) apply(1);
            TweenRunner.Add(this);
            return this;
        }

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener OnComplete(Action action) { onComplete = action; return this; }
        public bool IsPlaying() { return !done; }
        public void Kill() { done = true; }

        internal bool Step(float dt)
        {
            if (done || target == null) { done = true; return false; }
            time += dt;
            float t = duration <= 0 ? 1 : Math.Min(time / duration, 1);
            apply(t >= 1 ? 1 : ease == Ease.Linear ? t : t * (2 - t));
            if (t < 1) return true;
            done = true;
            if (onComplete != null) onComplete();
            return false;
        }
    }

    // Catmull-Rom path through the start position and the waypoints, time spread by segment length.
    public class PathTweener : Tweener
    {
        Transform tr;
        Vector3 start;
        Vector3[] way;
        int res;
        bool closed;
        float lookAhead = -1;
        Vector3? forward, up;
        List<Vector3> pts;
        float[] lens;
        float total;

        internal PathTweener(Transform tr, Vector3[] way, float duration, int res) : base(tr, duration)
        {
            this.tr = tr; this.way = way; this.res = Math.Max(res, 1); start = tr.localPosition;
            Go(Move);
        }

        /// <summary>
        /// lockPosition and lockRotation are ignored in this stub, unlike DOTween, where they hold
        /// the movement and the rotation on the given axes.
        /// </summary>
        public PathTweener SetOptions(bool closePath, AxisConstraint lockPosition, AxisConstraint lockRotation) { closed = closePath; pts = null; return this; }
        public PathTweener SetLookAt(float lookAhead, Vector3? forwardDirection, Vector3? up) { this.lookAhead = lookAhead; forward = forwardDirection; this.up = up; return this; }

        Vector3 P(int i)
        {
            int n = pts.Count;
            return closed ? pts[((i % (n - 1)) + n - 1) % (n - 1)] : pts[Math.Clamp(i, 0, n - 1)];
        }

        Vector3 Point(int i, float u)
        {
            Vector3 a = P(i - 1), b = P(i), c = P(i + 1), d = P(i + 2);
            return 0.5f * (2 * b + (c - a) * u + (2 * a - 5 * b + 4 * c - d) * (u * u) + (3 * b - a - 3 * c + d) * (u * u * u));
        }

        Vector3 At(float t)
        {
            float d = t * total;
            for (int i = 0; i < lens.Length; i++)
            {
                if (d <= lens[i] && lens[i] > 0) return Point(i, d / lens[i]);
                d -= lens[i];
            }
            return pts[pts.Count - 1];
        }

        void Move(float t)
        {
            if (pts == null)
            {
                pts = new List<Vector3> { start };
                pts.AddRange(way);
                if (closed) pts.Add(start);
                lens = new float[pts.Count - 1];
                total = 0;
                for (int i = 0; i < lens.Length; i++)
                {
                    for (int k = 1; k <= res; k++) lens[i] += (Point(i, (float)k / res) - Point(i, (float)(k - 1) / res)).magnitude;
                    total += lens[i];
                }
            }
            Vector3 pos = t >= 1 ? pts[pts.Count - 1] : At(t);
            tr.localPosition = pos;
            if (lookAhead < 0) return;
            Vector3 dir = At(closed ? (t + lookAhead) % 1 : Math.Min(t + lookAhead, 1)) - pos;
            if (dir.sqrMagnitude == 0) return;
            Quaternion rot = DOExtensions.Look(dir, up ?? Vector3.up);
            tr.localRotation = forward.HasValue ? rot * Quaternion.Inverse(DOExtensions.Look(forward.Value, Vector3.up)) : rot;
        }
    }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener t)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            runner.tweens.Add(t);
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
                if (!t.Step(Time.deltaTime)) tweens.Remove(t);
        }
    }

    public static class DOExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return t >= 1 ? b : a + (b - a) * t; }

        static Quaternion Nlerp(Quaternion a, Quaternion b, float t)
        {
            float u = 1 - t, s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
            float x = a.x * u + b.x * s, y = a.y * u + b.y * s, z = a.z * u + b.z * s, w = a.w * u + b.w * s;
            float n = MathF.Sqrt(x * x + y * y + z * z + w * w);
            return new Quaternion(x / n, y / n, z / n, w / n);
        }

        // Rotation turning +z to f, then rolled about f so that +y leans to u.
        internal static Quaternion Look(Vector3 f, Vector3 u)
        {
            f = f.normalized;
            Quaternion q = Quaternion.Euler(-MathF.Asin(f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
            Vector3 a = q * Vector3.up, b = (u - f * Vector3.Dot(u, f)).normalized;
            float h = MathF.Atan2(Vector3.Dot(Vector3.Cross(a, b), f), Vector3.Dot(a, b)) / 2;
            return new Quaternion(f.x * MathF.Sin(h), f.y * MathF.Sin(h), f.z * MathF.Sin(h), MathF.Cos(h)) * q;
        }

        public static Tweener DOLocalMove(this Transform tr, Vector3 end, float duration)
        {
            Vector3 a = tr.localPosition;
            return new Tweener(tr, duration).Go(t => tr.localPosition = Lerp(a, end, t));
        }

        public static Tweener DOLocalMoveZ(this Transform tr, float end, float duration)
        {
            float a = tr.localPosition.z;
            return new Tweener(tr, duration).Go(t => { Vector3 p = tr.localPosition; p.z = t >= 1 ? end : a + (end - a) * t; tr.localPosition = p; });
        }

        public static Tweener DOScale(this Transform tr, Vector3 end, float duration)
        {
            Vector3 a = tr.localScale;
            return new Tweener(tr, duration).Go(t => tr.localScale = Lerp(a, end, t));
        }

        public static Tweener DORotate(this Transform tr, Vector3 endEuler, float duration)
        {
            Quaternion a = tr.rotation, b = Quaternion.Euler(endEuler);
            return new Tweener(tr, duration).Go(t => tr.rotation = t >= 1 ? b : Nlerp(a, b, t));
        }

        public static PathTweener DOLocalPath(this Transform tr, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            return new PathTweener(tr, path, duration, resolution);
        }
    }
}
