// Stand-in for DOTween (DG.Tweening), which can't be had here: the tweens src/ starts, each moving
// linearly over its duration through the frame loop, OnComplete running at the end.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public class Tweener
    {
        TweenCallback complete;
        public Tweener OnComplete(TweenCallback action) { complete = action; return this; }

        /// <summary>
        /// The value moves linearly in this stub, while DOTween eases tweens by default.
        /// </summary>
        internal static Tweener Start<T>(Func<T> from, Func<T, T, float, T> lerp, T to, float duration, Action<T> set)
        {
            Tweener tw = new Tweener();
            T start = from();
            float t = 0;
            UnityHost.tweens.Add(dt =>
            {
                t += dt;
                bool running = t < duration;
                set(lerp(start, to, running ? t / duration : 1));
                if (!running) tw.complete?.Invoke();
                return running;
            });
            return tw;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

        /// <summary>
        /// The snapping argument is ignored here, while DOTween rounds the values to integers when
        /// it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Start(() => target.localPosition, Lerp, endValue, duration, v => target.localPosition = v);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Start(() => target.localPosition.y, Mathf.Lerp, endValue, duration,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z));
        }

        /// <summary>With LocalAxisAdd the angles are added to the local ones; otherwise they are the end angles.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 end = mode == RotateMode.LocalAxisAdd ? target.localEulerAngles + endValue : endValue;
            return Tweener.Start(() => target.localEulerAngles, Lerp, end, duration, v => target.localEulerAngles = v);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Tweener.Start(() => target.color.a, Mathf.Lerp, endValue, duration,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a));
        }
    }
}
