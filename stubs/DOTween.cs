// Stand-in for DOTween (DG.Tweening): a small working replacement with the tweens, sequences and
// settings the game calls. Tweens run each frame from a hidden runner object, in game time or, with
// SetUpdate(true), unscaled time; each takes its start value when it starts.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases here; Eval handles Linear and InBounce and treats the rest as OutQuad,
    /// which is also the default here, as in DOTween, whose Ease has many more values.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        Linear,
        InBounce
    }

    public class Tween
    {
        internal Object target;
        internal float duration, elapsed;
        internal bool unscaled, started;
        internal Action begin;
        internal Action<float> apply;
        Ease ease;
        TweenCallback onComplete;

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        /// <summary>
        /// Advances the tween; true once it is complete, or once its target has been destroyed.
        /// </summary>
        internal virtual bool Tick(float dt)
        {
            if (!(target is null) && target == null)
            {
                return true;
            }
            if (!started)
            {
                started = true;
                begin?.Invoke();
            }
            elapsed += dt;
            float t = duration > 0 ? Math.Min(elapsed / duration, 1) : 1;
            apply?.Invoke(Eval(t));
            return t >= 1 && Complete();
        }

        internal bool Complete()
        {
            onComplete?.Invoke();
            return true;
        }

        float Eval(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InBounce:
                    return 1 - OutBounce(1 - t);
                default:
                    return t * (2 - t);
            }
        }

        static float OutBounce(float t)
        {
            if (t < 1 / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();

        public Sequence Append(Tween t)
        {
            DOTween.Runner().tweens.Remove(t);
            items.Add(t);
            return this;
        }

        /// <summary>
        /// An empty body: the sequence already runs from creation, as DOTween sequences autoplay by
        /// default, and nothing in this stub can pause one.
        /// </summary>
        public Sequence Play()
        {
            return this;
        }

        internal override bool Tick(float dt)
        {
            if (items.Count > 0 && items[0].Tick(dt))
            {
                items.RemoveAt(0);
            }
            return items.Count == 0 && Complete();
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.Tick(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    tweens.Remove(t);
                }
            }
        }
    }

    public static class DOTween
    {
        static DOTweenComponent runner;

        internal static DOTweenComponent Runner()
        {
            if (runner == null)
            {
                var g = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(g);
                runner = g.AddComponent<DOTweenComponent>();
            }
            return runner;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Runner().tweens.Add(t);
            return t;
        }

        internal static Tween To(Object target, float duration, Action begin, Action<float> apply)
        {
            return Add(new Tween { target = target, duration = duration, begin = begin, apply = apply });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return DOTween.To(target, duration, () => from = target.localScale, t => target.localScale = Vector3.Lerp(from, endValue, t));
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return DOTween.To(target, duration, () => from = target.position, t => target.position = Vector3.Lerp(from, endValue, t));
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = default;
            // snapping is ignored here; in DOTween, true rounds the moved values to whole numbers.
            return DOTween.To(target, duration, () => from = target.localPosition, t => target.localPosition = Vector3.Lerp(from, endValue, t));
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.To(target, duration, () => from = target.color.a, t => target.color = new Color(target.color.r, target.color.g, target.color.b, from + (endValue - from) * t));
        }

        /// <summary>
        /// Moves the camera by random offsets up to strength, fading out, and back where it started.
        /// </summary>
        public static Tween DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness)
        {
            Vector3 from = default;
            // vibrato and randomness are ignored here: each frame takes a fresh random x and y
            // offset, whereas DOTween uses vibrato for how much it shakes and randomness for its
            // directions.
            return DOTween.To(target, duration, () => from = target.transform.position, t =>
                target.transform.position = t < 1 ? from + new Vector3(UnityEngine.Random.Range(-strength, strength), UnityEngine.Random.Range(-strength, strength)) * (1 - t) : from);
        }
    }
}
