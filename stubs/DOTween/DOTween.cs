// Stand-in for DOTween (DG.Tweening): float tweens on transforms, moved each frame in scaled time by a hidden object.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { FastBeyond360 }

    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal Func<float> get;
        internal Action<float> set;
        internal float from, to, duration, delay, elapsed;
        internal bool begun;
        internal Ease ease;
        internal int loops = 1, loop;
        internal LoopType loopType;
        internal TweenCallback onStepComplete;

        /// <summary>False once the tween has ended or its target is destroyed.</summary>
        internal bool Advance(float dt)
        {
            if (!target)
                return false;
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f)
                    return true;
                dt = -delay;
            }
            if (!begun)
            {
                begun = true;
                from = get();
            }
            for (elapsed += dt; elapsed >= duration; elapsed -= duration)
            {
                set(Value(1f));
                loop++;
                onStepComplete?.Invoke();
                if (loops != -1 && loop >= loops)
                    return false;
                if (loopType == LoopType.Incremental)
                {
                    float span = to - from;
                    from = to;
                    to += span;
                }
            }
            set(Value(elapsed / duration));
            return true;
        }

        float Value(float t)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                t = 1f - t;
            if (ease == Ease.OutBack)
            {
                const float c1 = 1.70158f;
                t = 1f + (c1 + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
            }
            return from + (to - from) * t;
        }
    }

    public sealed class Tweener : Tween { }

    /// <summary>The hidden object whose Update moves every tween.</summary>
    sealed class TweenDriver : MonoBehaviour
    {
        static TweenDriver instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(UnityEngine.Object target, Func<float> get, Action<float> set, float to, float duration)
        {
            if (!instance)
                instance = new GameObject("[DOTween]").AddComponent<TweenDriver>();
            var t = new Tweener { target = target, get = get, set = set, to = to, duration = duration };
            instance.tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (var t in tweens.ToList())
                if (!t.Advance(Time.deltaTime))
                    tweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return TweenDriver.Add(t, () => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), endValue, duration);
        }

        /// <summary>Turns about z, through more than a full turn where the end value asks for it.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode)
        {
            return TweenDriver.Add(t, () => t.rotation.eulerAngles.z, v => t.rotation = Quaternion.Euler(0f, 0f, v), endValue.z, duration);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return TweenDriver.Add(t, () => t.localScale.x, v => t.localScale = Vector3.one * v, endValue, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration)
        {
            return TweenDriver.Add(t, () => t.anchoredPosition.y, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v), endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }
}
