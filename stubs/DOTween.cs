// Small working replacement for DOTween (DG.Tweening), which no registry serves here: only the
// members that this project calls. Tweens run from their value at creation to the end value and
// advance only through DOTween.Step, which stands in for Unity's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        InQuint
    }

    /// <summary>Tweens up to three values; a one-value tween uses x alone.</summary>
    public class Tweener
    {
        internal readonly Component target;
        readonly Vector3 from;
        Vector3 to;
        readonly float duration;
        readonly Action<Vector3> apply;
        float elapsed;
        Ease ease = Ease.OutQuad;

        internal Tweener(Component target, Vector3 from, Vector3 to, float duration, Action<Vector3> apply)
        {
            this.target = target;
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.apply = apply;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>Makes the end value an offset from the start value.</summary>
        public Tweener SetRelative()
        {
            to = new Vector3(from.x + to.x, from.y + to.y, from.z + to.z);
            return this;
        }

        // Returns false once the tween has set its end value.
        internal bool Step(float deltaTime)
        {
            elapsed += deltaTime;
            if (elapsed >= duration)
            {
                apply(to);
                return false;
            }
            float t = elapsed / duration;
            float k = ease == Ease.InQuint ? t * t * t * t * t : t * (2 - t);
            apply(new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k));
            return true;
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> running = new List<Tweener>();

        internal static Tweener Play(Tweener tween)
        {
            running.Add(tween);
            return tween;
        }

        /// <summary>Advances every running tween by deltaTime seconds.</summary>
        public static void Step(float deltaTime)
        {
            foreach (Tweener tween in running.ToArray())
            {
                if (!tween.Step(deltaTime))
                {
                    running.Remove(tween);
                }
            }
        }

        internal static void Kill(Component target)
        {
            running.RemoveAll(tween => tween.target == target);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Play(new Tweener(target, new Vector3(target.anchoredPosition.y, 0, 0), new Vector3(endValue, 0, 0), duration,
                value => target.anchoredPosition = new Vector2(target.anchoredPosition.x, value.x)));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.Play(new Tweener(target, new Vector3(target.color.a, 0, 0), new Vector3(endValue, 0, 0), duration,
                value => target.color = new Color(target.color.r, target.color.g, target.color.b, value.x)));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Play(new Tweener(target, target.localScale, new Vector3(endValue, endValue, endValue), duration,
                value => target.localScale = value));
        }

        /// <summary>Stops every running tween of this target where it stands.</summary>
        public static void DOKill(this Component target)
        {
            DOTween.Kill(target);
        }
    }
}
