// DOTween stand-in: tweens that move and turn transforms over their duration with DOTween's default
// ease (OutQuad) and call OnComplete at the end. They are stepped by the Unity stand-in's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new();

        public static void Init()
        {
        }

        /// <summary>
        /// begin reads the start value when the tween first steps and gives the setter of an eased
        /// 0 to 1 progress.
        /// </summary>
        internal static Tween To(Transform target, float duration, Func<Action<float>> begin)
        {
            var tween = new Tween { target = target, duration = duration, begin = begin };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Tweens of destroyed objects are dropped, as in DOTween's safe mode.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (var tween in tweens.ToList())
            {
                if (tween.target.gameObject.destroyed)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.apply ??= tween.begin();
                tween.elapsed += deltaTime;
                var t = Math.Min(1, tween.elapsed / tween.duration);
                tween.apply(1 - (1 - t) * (1 - t));
                if (t >= 1)
                {
                    tweens.Remove(tween);
                    if (tween.onComplete != null)
                        Engine.Guard(() => tween.onComplete());
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, duration, () =>
            {
                var from = target.position;
                return e => target.position = from + (endValue - from) * e;
            });

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, duration, () =>
            {
                var from = target.localPosition;
                return e => target.localPosition = from + (endValue - from) * e;
            });

        public static Tween DORotateQuaternion(this Transform target, Quaternion endValue, float duration) =>
            DOTween.To(target, duration, () =>
            {
                var from = target.rotation;
                return e => target.rotation = Quaternion.Lerp(from, endValue, e);
            });
    }

    public static class TweenSettingsExtensions
    {
        public static Tween OnComplete(this Tween tween, TweenCallback action)
        {
            tween.onComplete = action;
            return tween;
        }
    }
}
