// Replacement for DOTween (DG.Tweening): real tweens, advanced each frame by EngineLoop with scaled
// time, from the value at their start to the exact end value. Only the calls the scripts make.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins
{
}

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, OutCubic, OutSine, OutExpo, OutCirc, InOutExpo }

    public enum AxisConstraint { None }

    public enum RotateMode { Fast }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal Func<Action<float>> setup;
        internal Action<float> apply;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool killed;
        internal bool paused;

        // The start value is read when the tween first runs, so tweens made in a row follow on.
        internal void Apply(float fraction)
        {
            if (apply == null) apply = setup();
            apply(fraction >= 1 ? 1 : Eased(fraction));
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutCubic: return (t - 1) * (t - 1) * (t - 1) + 1;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutExpo: return 1 - (float)Math.Pow(2, -10 * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutExpo:
                    if (t <= 0) return 0;
                    return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1 - 0.5f * (float)Math.Pow(2, -20 * t + 10);
                default: return -t * (t - 2);
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(null, duration, () =>
            {
                float from = getter();
                return k => setter(k >= 1 ? endValue : from + (endValue - from) * k);
            });
        }

        internal static Tweener Add(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            var t = new Tweener { target = target, duration = duration, setup = setup };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.paused) continue;
                if (t.target != null && t.target.destroyed) { t.killed = true; continue; }
                t.elapsed += dt;
                float f = t.duration <= 0 ? 1 : t.elapsed / t.duration;
                t.Apply(f);
                if (f >= 1) t.killed = true;
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete) t.Apply(1);
            t.killed = true;
        }

        public static Tween Pause(this Tween t)
        {
            if (t != null && !t.killed) t.paused = true;
            return t;
        }

        public static Tween Play(this Tween t)
        {
            if (t != null && !t.killed) t.paused = false;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform tr, float duration, Func<Vector3, float, Vector3> at)
        {
            return DOTween.Add(tr, duration, () =>
            {
                Vector3 from = tr.position;
                return k => tr.position = at(from, k);
            });
        }

        static Tweener LocalMove(Transform tr, float duration, Func<Vector3, float, Vector3> at)
        {
            return DOTween.Add(tr, duration, () =>
            {
                Vector3 from = tr.localPosition;
                return k => tr.localPosition = at(from, k);
            });
        }

        // The end value itself at the end, not a sum that may round off it.
        static float Lerp(float a, float b, float k) { return k >= 1 ? b : a + (b - a) * k; }
        static Vector3 Lerp(Vector3 a, Vector3 b, float k) { return k >= 1 ? b : Vector3.Lerp(a, b, k); }

        public static Tweener DOMove(this Transform tr, Vector3 endValue, float duration)
        {
            return Move(tr, duration, (from, k) => Lerp(from, endValue, k));
        }

        public static Tweener DOMoveX(this Transform tr, float endValue, float duration)
        {
            return Move(tr, duration, (from, k) => new Vector3(Lerp(from.x, endValue, k), tr.position.y, tr.position.z));
        }

        public static Tweener DOMoveY(this Transform tr, float endValue, float duration)
        {
            return Move(tr, duration, (from, k) => new Vector3(tr.position.x, Lerp(from.y, endValue, k), tr.position.z));
        }

        public static Tweener DOLocalMove(this Transform tr, Vector3 endValue, float duration)
        {
            return LocalMove(tr, duration, (from, k) => Lerp(from, endValue, k));
        }

        public static Tweener DOLocalMoveX(this Transform tr, float endValue, float duration)
        {
            return LocalMove(tr, duration, (from, k) => new Vector3(Lerp(from.x, endValue, k), tr.localPosition.y, tr.localPosition.z));
        }

        public static Tweener DOScale(this Transform tr, float endValue, float duration)
        {
            return DOTween.Add(tr, duration, () =>
            {
                Vector3 from = tr.localScale;
                return k => tr.localScale = Lerp(from, Vector3.one * endValue, k);
            });
        }

        public static Tweener DOScaleY(this Transform tr, float endValue, float duration)
        {
            return DOTween.Add(tr, duration, () =>
            {
                float from = tr.localScale.y;
                return k => tr.localScale = new Vector3(tr.localScale.x, Lerp(from, endValue, k), tr.localScale.z);
            });
        }

        public static Tweener DORotate(this Transform tr, Vector3 endValue, float duration, RotateMode mode)
        {
            return DOTween.Add(tr, duration, () =>
            {
                Quaternion from = tr.rotation;
                return k => tr.rotation = Quaternion.Slerp(from, Quaternion.Euler(endValue), k);
            });
        }

        public static Tweener DOLookAt(this Transform tr, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None)
        {
            return DOTween.Add(tr, duration, () =>
            {
                Quaternion from = tr.rotation;
                Quaternion to = Quaternion.LookRotation(towards - tr.position);
                return k => tr.rotation = Quaternion.Slerp(from, to, k);
            });
        }

        // Random offsets within strength, dying down when fadeOut is set; it ends where it began.
        public static Tweener DOShakePosition(this Transform tr, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            return Move(tr, duration, (from, k) =>
            {
                if (k >= 1) return from;
                // vibrato, randomness and snapping are ignored here, and each frame takes a fresh
                // random offset. In DOTween those arguments shape the shake.
                float s = strength * (fadeOut ? 1 - k : 1);
                return from + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s));
            });
        }

        public static Tweener DOShakePosition(this Camera cam, float duration, float strength, int vibrato, float randomness, bool fadeOut = true)
        {
            return cam.transform.DOShakePosition(duration, strength, vibrato, randomness, false, fadeOut);
        }

        public static Tweener DOColor(this Image image, Color endValue, float duration)
        {
            return DOTween.Add(image, duration, () =>
            {
                Color from = image.color;
                return k => image.color = k >= 1 ? endValue : Color.Lerp(from, endValue, k);
            });
        }
    }
}
