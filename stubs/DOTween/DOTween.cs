// Stand-in for DOTween (DG.Tweening): float tweens advanced linearly each frame on scaled time, killed by id or target.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear = 1
    }

    // The one kind of tween here: a float from its value at the first run to endValue.
    public class Tweener
    {
        internal object id, target;
        internal Func<float> getter;
        internal Action<float> setter;
        internal float endValue, duration;
        private float startValue, elapsed;
        private bool started;

        // Moves the tween on by deltaTime; true when it has finished.
        internal bool Advance(float deltaTime)
        {
            if (!started)
            {
                // As DOTween, the start value is read when the tween first runs.
                startValue = getter();
                started = true;
            }
            elapsed += deltaTime;
            float t = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
            setter(startValue + (endValue - startValue) * t);
            return t >= 1f;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();

        static DOTween()
        {
            Engine.FrameEnd += Update;
            Engine.Resetting += () => tweens.Clear();
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            Tweener tween = new Tweener { getter = getter, setter = setter, endValue = endValue, duration = duration };
            tweens.Add(tween);
            return tween;
        }

        // Kills every tween whose id or target is targetOrId (the game never asks to complete them first).
        public static int Kill(object targetOrId, bool complete)
        {
            return tweens.RemoveAll(t => Equals(t.id, targetOrId) || Equals(t.target, targetOrId));
        }

        private static void Update(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tweens.Contains(tween) && tween.Advance(deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tweener SetEase(this Tweener t, Ease ease)
        {
            return t;
        }

        public static Tweener SetId(this Tweener t, object id)
        {
            t.id = id;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            Tweener tween = DOTween.To(() => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration);
            tween.target = target;
            return tween;
        }

        public static int DOKill(this Material target)
        {
            return DOTween.Kill(target, false);
        }
    }
}
