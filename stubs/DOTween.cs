// Stand-in for DG.Tweening (DOTween): DOFade on an Image or a CanvasGroup, run on scaled time by
// the stand-in's frame loop, with OnComplete.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        private readonly Object target;
        private readonly System.Action<float> apply;
        private readonly float from, to, duration;
        private float elapsed;
        private TweenCallback onComplete;

        internal Tween(Object target, float from, float to, float duration, System.Action<float> apply)
        {
            this.target = target;
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.apply = apply;
            Engine.Tweens.Add(this);
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>One frame; a tween whose target is gone stops.</summary>
        internal void Step()
        {
            if (target == null)
            {
                Engine.Tweens.Remove(this);
                return;
            }
            elapsed += Time.deltaTime;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            // Values move linearly, while DOTween's default ease is OutQuad, so values midway
            // differ.
            apply(from + (to - from) * t);
            if (t < 1)
                return;
            Engine.Tweens.Remove(this);
            onComplete?.Invoke();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Image target, float endValue, float duration) =>
            new Tween(target, target.color.a, endValue, duration, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a));

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration) =>
            new Tween(target, target.alpha, endValue, duration, a => target.alpha = a);
    }
}
