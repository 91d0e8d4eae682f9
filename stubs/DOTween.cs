// Stand-in for DOTween (DG.Tweening): delayed calls, sequences, colour and shake tweens, ids and
// kills. Tweens advance with the engine stand-in's frames; easing is linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public class Tween
    {
        internal object id, target;
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal Action<float> apply;
        internal Action onComplete;

        internal virtual void Goto(float t)
        {
            apply?.Invoke(duration <= 0 ? 1 : Math.Min(1, t / duration));
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            parts.Add(t);
            duration += t.duration;
            return this;
        }

        internal override void Goto(float t)
        {
            float start = 0;
            foreach (var part in parts)
            {
                if (t >= start) part.Goto(t - start);
                start += part.duration;
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        /// <summary>Kills the tweens with this id (or this target).</summary>
        public static int Kill(object id)
        {
            return tweens.RemoveAll(t => Equals(t.id, id) || Equals(t.target, id));
        }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) continue;
                t.elapsed += dt;
                float run = t.elapsed - t.delay;
                if (run < 0) continue;
                if (t.loops < 0 || run < t.duration * t.loops)
                {
                    t.Goto(t.duration > 0 ? run % t.duration : 0);
                    continue;
                }
                tweens.Remove(t);
                t.Goto(t.duration);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, Action callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tween { duration = delay, onComplete = callback });
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t) { DOTween.tweens.Remove(t); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        /// <summary>
        /// The chosen ease is dropped and progress stays linear, unlike DOTween, which applies the
        /// ease (OutQuad by default).
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOColor(this Material material, Color to, float duration)
        {
            Color? from = null;
            return DOTween.Add(new Tween
            {
                target = material,
                duration = duration,
                apply = p => { from = from ?? material.color; material.color = Color.Lerp(from.Value, to, p); }
            });
        }

        /// <summary>Shakes the scale, weaker each step, and ends at the scale it started from.</summary>
        public static Tween DOShakeScale(this Transform transform, float duration, float strength)
        {
            var start = transform.localScale;
            // Each frame adds one random offset to all three axes alike, whereas DOTween shakes
            // each axis differently, at a rate set by its vibrato.
            return DOTween.Add(new Tween
            {
                target = transform,
                duration = duration,
                apply = p => transform.localScale = start + Vector3.one * (p >= 1 ? 0 : UnityEngine.Random.Range(-strength, strength) * (1 - p))
            });
        }

        public static int DOKill(this Transform transform) { return DOTween.Kill(transform); }
    }
}
