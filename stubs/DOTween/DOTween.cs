// Stand-in for DOTween: tweens of transforms, colours, fades and fills, advanced by the frame driver.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, InCubic, OutCubic, OutSine, InBack, OutBack, InFlash }

    // Yoyo is the only loop type the game uses.
    public enum LoopType { Yoyo }

    public enum RotateMode { Fast, LocalAxisAdd }

    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal bool killed;
        private readonly float duration;
        private readonly Func<Action<float>> setup;
        private Action<float> apply;
        private float delay;
        private float elapsed;
        private int loops = 1;
        /// <summary>
        /// With no SetEase call this field stays Linear, so such tweens run linearly in this stub,
        /// unlike DOTween, whose default ease is OutQuad.
        /// </summary>
        private Ease ease;
        private TweenCallback onComplete;

        internal Tween(object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
        }

        public Tween SetEase(Ease e)
        {
            ease = e;
            return this;
        }

        public Tween SetDelay(float d)
        {
            delay = d;
            return this;
        }

        // loops -1 repeats until killed; each odd loop plays backwards.
        public Tween SetLoops(int count, LoopType type)
        {
            // The type argument is ignored and every multi-loop tween plays back and forth;
            // DOTween also offers Restart and Incremental loops, and its SetLoops without a type
            // restarts each loop, neither of which this stub can do.
            loops = count;
            return this;
        }

        public Tween OnComplete(TweenCallback callback)
        {
            onComplete = callback;
            return this;
        }

        internal void Advance(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) { return; }
            float p = duration > 0 ? (elapsed - delay) / duration : 0;
            if (duration <= 0 || (loops >= 0 && p >= Math.Max(loops, 1)))
            {
                Complete();
                return;
            }
            int loop = (int)p;
            float t = p - loop;
            Apply(Eased(loop % 2 == 1 ? 1 - t : t));
        }

        // Jumps to the end (the start again after an even number of yoyo loops) and reports it.
        internal void Complete()
        {
            killed = true;
            Apply(loops > 0 && loops % 2 == 0 ? 0 : 1);
            onComplete?.Invoke();
        }

        // Start values are read when the tween starts, after its delay.
        private void Apply(float e)
        {
            if (apply == null) { apply = setup(); }
            apply(e);
        }

        private float Eased(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return t; // Linear; InFlash is drawn linear too
            }
        }
    }

    internal static class TweenRunner
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(object target, float duration, Func<Action<float>> setup)
        {
            Tween tween = new Tween(target, duration, setup);
            tweens.Add(tween);
            return tween;
        }

        // Tweens made during an update start in the next one; a destroyed target stops its tweens.
        internal static void Update(float dt)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.target is UnityEngine.Object o && !o) { tween.killed = true; }
                else if (!tween.killed) { tween.Advance(dt); }
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static void Kill(object target, bool complete)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed || tween.target != target) { continue; }
                if (complete) { tween.Complete(); }
                else { tween.killed = true; }
            }
        }

        internal static void Clear() { tweens.Clear(); }
    }

    public static class TweenExtensions
    {
        public static Tween DOScale(this Transform t, float end, float duration)
        {
            return t.DOScale(new Vector3(end, end, end), duration);
        }

        public static Tween DOScale(this Transform t, Vector3 end, float duration)
        {
            return TweenRunner.Add(t, duration, () =>
            {
                Vector3 a = t.localScale;
                return e => t.localScale = Lerp(a, end, e);
            });
        }

        public static Tween DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return TweenRunner.Add(t, duration, () =>
            {
                Vector3 a = t.localPosition;
                return e =>
                {
                    Vector3 v = Lerp(a, end, e);
                    t.localPosition = snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;
                };
            });
        }

        public static Tween DOLocalRotate(this Transform t, Vector3 end, float duration)
        {
            return t.DORotate(end, duration, RotateMode.Fast);
        }

        // Works on local Euler angles (the game rotates about z only): Fast turns the short way to
        // the end angles, LocalAxisAdd turns by them.
        public static Tween DORotate(this Transform t, Vector3 end, float duration, RotateMode mode)
        {
            // Unlike DOTween, whose DORotate tweens the world rotation, this stub reads and writes
            // localEulerAngles, so DORotate and DOLocalRotate act alike here.
            return TweenRunner.Add(t, duration, () =>
            {
                Vector3 a = t.localEulerAngles;
                Vector3 b = mode == RotateMode.LocalAxisAdd
                    ? new Vector3(a.x + end.x, a.y + end.y, a.z + end.z)
                    : new Vector3(a.x + Turn(a.x, end.x), a.y + Turn(a.y, end.y), a.z + Turn(a.z, end.z));
                return e => t.localEulerAngles = Lerp(a, b, e);
            });
        }

        public static Tween DOColor(this Graphic graphic, Color end, float duration)
        {
            return ColorTo(graphic, () => graphic.color, c => graphic.color = c, end, duration);
        }

        public static Tween DOColor(this Material material, Color end, string property, float duration)
        {
            return ColorTo(material, () => material.GetColor(property), c => material.SetColor(property, c), end, duration);
        }

        public static Tween DOFade(this Image image, float end, float duration)
        {
            return FloatTo(image, () => image.color.a, v => image.color = Alpha(image.color, v), end, duration);
        }

        public static Tween DOFade(this SpriteRenderer renderer, float end, float duration)
        {
            return FloatTo(renderer, () => renderer.color.a, v => renderer.color = Alpha(renderer.color, v), end, duration);
        }

        public static Tween DOFade(this CanvasGroup group, float end, float duration)
        {
            return FloatTo(group, () => group.alpha, v => group.alpha = v, end, duration);
        }

        public static Tween DOFillAmount(this Image image, float end, float duration)
        {
            return FloatTo(image, () => image.fillAmount, v => image.fillAmount = v, end, duration);
        }

        // Stops the target's tweens; with complete, each jumps to its end and calls OnComplete.
        public static void DOKill(this Component target, bool complete = false) { TweenRunner.Kill(target, complete); }

        /// <summary>
        /// Material tweens can only be stopped here, never completed; DOTween's DOKill on a
        /// Material also takes a complete flag.
        /// </summary>
        public static void DOKill(this Material target) { TweenRunner.Kill(target, false); }

        private static Tween FloatTo(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            return TweenRunner.Add(target, duration, () =>
            {
                float a = get();
                return e => set(a + (end - a) * e);
            });
        }

        private static Tween ColorTo(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            return TweenRunner.Add(target, duration, () =>
            {
                Color a = get();
                return e => set(new Color(a.r + (end.r - a.r) * e, a.g + (end.g - a.g) * e, a.b + (end.b - a.b) * e, a.a + (end.a - a.a) * e));
            });
        }

        private static Color Alpha(Color c, float a)
        {
            c.a = a;
            return c;
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float e)
        {
            return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
        }

        // The signed turn from one angle to another the short way, in [-180, 180): a half turn goes clockwise.
        private static float Turn(float from, float to) { return ((to - from) % 360 + 540) % 360 - 180; }
    }
}
