// Small working replacement for DOTween (DG.Tweening): the shortcuts that the scripts call. A tween
// goes from the value it finds when it starts to the end value over its duration, driven each frame
// by a hidden object that survives scene loads; OnComplete runs once, at the end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode { Fast, FastBeyond360 }

    public class Tweener
    {
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float delay, elapsed;
        bool unscaled;
        TweenCallback complete;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
            TweenDriver.Add(this);
        }

        public Tweener SetDelay(float seconds) { delay = seconds; return this; }
        public Tweener SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tweener OnComplete(TweenCallback action) { complete = action; return this; }

        /// <summary>One frame of the tween; true once it has ended.</summary>
        internal bool Advance()
        {
            float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if ((delay -= dt) > 0) return false;
            apply ??= begin();
            elapsed += -delay;
            delay = 0;
            // Progress here is linear in time, while DOTween eases tweens by default (OutQuad).
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(t);
            if (t < 1) return false;
            complete?.Invoke();
            return true;
        }
    }

    class TweenDriver : MonoBehaviour
    {
        static TweenDriver driver;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener t)
        {
            if (!driver)
            {
                var host = new GameObject("[DOTween]");
                DontDestroyOnLoad(host);
                driver = host.AddComponent<TweenDriver>();
            }
            driver.tweens.Add(t);
        }

        void Update()
        {
            foreach (var t in tweens.ToList())
                if (t.Advance()) tweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            new Tweener(duration, () =>
            {
                var from = target.localScale;
                return t => target.localScale = Vector3.Lerp(from, Vector3.one * endValue, t);
            });

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new Tweener(duration, () =>
            {
                var from = target.eulerAngles;
                // Euler angles are lerped one by one and the RotateMode is ignored, so a turn from
                // 350 to 10 degrees passes through 180, where DOTween's Fast mode takes the short
                // way.
                return t => target.eulerAngles = Vector3.Lerp(from, endValue, t);
            });

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration) =>
            new Tweener(duration, () =>
            {
                var from = target.anchoredPosition.x;
                return t => target.anchoredPosition = new Vector2(Mathf.Lerp(from, endValue, t), target.anchoredPosition.y);
            });

        public static Tweener DOFade(this Material target, float endValue, float duration) =>
            new Tweener(duration, () =>
            {
                var from = target.color.a;
                return t => target.color = new Color(target.color.r, target.color.g, target.color.b, Mathf.Lerp(from, endValue, t));
            });
    }
}
