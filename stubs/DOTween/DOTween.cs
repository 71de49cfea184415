// Stand-in for DOTween (DG.Tweening): float tweens advanced linearly each frame on scaled time, killed by id or target.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear
    }

    public abstract class Tween
    {
        public object id;
        internal object target;

        // Moves the tween on by deltaTime; true when it has finished.
        internal abstract bool Advance(float deltaTime);

        internal abstract void Complete();
    }

    public abstract class Tweener : Tween
    {
    }

    internal class FloatTweener : Tweener
    {
        public DOGetter<float> getter;
        public DOSetter<float> setter;
        public float endValue;
        public float duration;
        private float startValue;
        private float elapsed;
        private bool started;

        internal override bool Advance(float deltaTime)
        {
            if (!started)
            {
                // As DOTween, the start value is read when the tween first runs.
                startValue = getter();
                started = true;
            }
            elapsed += deltaTime;
            float t = duration > 0f ? System.Math.Min(elapsed / duration, 1f) : 1f;
            setter(startValue + (endValue - startValue) * t);
            return t >= 1f;
        }

        internal override void Complete()
        {
            setter(endValue);
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.FrameEnd += Update;
            Engine.Resetting += () => tweens.Clear();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            FloatTweener tween = new FloatTweener { getter = getter, setter = setter, endValue = endValue, duration = duration };
            tweens.Add(tween);
            return tween;
        }

        // Kills every tween whose id or target is targetOrId; complete first sets their end values.
        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> killed = tweens.FindAll(t => Equals(t.id, targetOrId) || Equals(t.target, targetOrId));
            foreach (Tween tween in killed)
            {
                tweens.Remove(tween);
                if (complete)
                {
                    tween.Complete();
                }
            }
            return killed.Count;
        }

        private static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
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
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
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

        public static int DOKill(this Material target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
