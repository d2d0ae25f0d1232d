// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on Transform, RectTransform, Image,
// SpriteRenderer and CanvasGroup, and DOKill. Own plain code written from the game's calls.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The seed is fixed, so every run of the stub shakes with the same kicks, unlike DOTween,
        /// whose shakes draw fresh random directions each time.
        /// </summary>
        static readonly System.Random random = new System.Random(1);

        static Tweener To(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            return DOTween.Add(new Tweener { target = target, duration = duration, begin = begin, apply = apply });
        }

        static float L(float a, float b, float f)
        {
            return f == 1f ? b : a + (b - a) * f;
        }

        static Vector2 L(Vector2 a, Vector2 b, float f)
        {
            return f == 1f ? b : a + (b - a) * f;
        }

        static Vector3 L(Vector3 a, Vector3 b, float f)
        {
            return f == 1f ? b : a + (b - a) * f;
        }

        static Color L(Color a, Color b, float f)
        {
            return new Color(L(a.r, b.r, f), L(a.g, b.g, f), L(a.b, b.b, f), L(a.a, b.a, f));
        }

        public static Tweener DOScale(this Transform t, float to, float duration)
        {
            return t.DOScale(new Vector3(to, to, to), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            Vector3 from = Vector3.zero;
            return To(t, duration, () => from = t.localScale, f => t.localScale = L(from, to, f));
        }

        public static Tweener DOMove(this Transform t, Vector3 to, float duration)
        {
            Vector3 from = Vector3.zero;
            return To(t, duration, () => from = t.position, f => t.position = L(from, to, f));
        }

        public static Tweener DOMoveX(this Transform t, float to, float duration)
        {
            float from = 0f;
            return To(t, duration, () => from = t.position.x, f =>
            {
                Vector3 p = t.position;
                p.x = L(from, to, f);
                t.position = p;
            });
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration)
        {
            Vector3 from = Vector3.zero;
            return To(t, duration, () => from = t.localPosition, f => t.localPosition = L(from, to, f));
        }

        public static Tweener DOLocalMoveX(this Transform t, float to, float duration)
        {
            float from = 0f;
            return To(t, duration, () => from = t.localPosition.x, f =>
            {
                Vector3 p = t.localPosition;
                p.x = L(from, to, f);
                t.localPosition = p;
            });
        }

        // Fast takes the short way to the angles, FastBeyond360 turns all the way to them,
        // LocalAxisAdd turns by them.
        public static Tweener DOLocalRotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, end = Vector3.zero;
            return To(t, duration, () =>
            {
                from = t.localEulerAngles;
                end = mode == RotateMode.LocalAxisAdd ? from + to : to;
                if (mode == RotateMode.Fast)
                {
                    end = from + new Vector3(Short(to.x - from.x), Short(to.y - from.y), Short(to.z - from.z));
                }
            }, f => t.localEulerAngles = L(from, end, f));
        }

        static float Short(float d)
        {
            return d - 360f * (float)Math.Round(d / 360f);
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 to, float duration)
        {
            Vector2 from = Vector2.zero;
            return To(t, duration, () => from = t.anchoredPosition, f => t.anchoredPosition = L(from, to, f));
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float to, float duration)
        {
            float from = 0f;
            return To(t, duration, () => from = t.anchoredPosition.x, f =>
            {
                Vector2 p = t.anchoredPosition;
                p.x = L(from, to, f);
                t.anchoredPosition = p;
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float to, float duration, bool snapping = false)
        {
            float from = 0f;
            return To(t, duration, () => from = t.anchoredPosition.y, f =>
            {
                Vector2 p = t.anchoredPosition;
                p.y = snapping ? (float)Math.Round(L(from, to, f)) : L(from, to, f);
                t.anchoredPosition = p;
            });
        }

        // Shakes the scale around its start value in `vibrato` random kicks that die out, then
        // puts it back.
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            // The randomness argument is ignored. Each kick is an independent value between
            // -strength and strength on each axis, whereas DOTween uses randomness to limit how
            // far a kick's direction may turn, and 0 there shakes along one direction.
            Vector3 from = Vector3.zero, kick = Vector3.zero;
            int step = -1;
            Tweener tw = To(t, duration, () => from = t.localScale, f =>
            {
                if (f >= 1f)
                {
                    t.localScale = from;
                    return;
                }
                int s = (int)(f * vibrato);
                if (s != step)
                {
                    step = s;
                    kick = new Vector3(Rnd(), Rnd(), Rnd()) * strength;
                }
                float w = (float)Math.Sin((f * vibrato - s) * Math.PI) * (fadeOut ? 1f - f : 1f);
                t.localScale = from + kick * w;
            });
            tw.ease = Ease.Linear;
            return tw;
        }

        static float Rnd()
        {
            return (float)(random.NextDouble() * 2.0 - 1.0);
        }

        public static Tweener DOFade(this Image t, float to, float duration)
        {
            float from = 0f;
            return To(t, duration, () => from = t.color.a, f =>
            {
                Color c = t.color;
                c.a = L(from, to, f);
                t.color = c;
            });
        }

        public static Tweener DOColor(this Image t, Color to, float duration)
        {
            Color from = to;
            return To(t, duration, () => from = t.color, f => t.color = L(from, to, f));
        }

        public static Tweener DOColor(this SpriteRenderer t, Color to, float duration)
        {
            Color from = to;
            return To(t, duration, () => from = t.color, f => t.color = L(from, to, f));
        }

        public static Tweener DOFade(this CanvasGroup t, float to, float duration)
        {
            float from = 0f;
            return To(t, duration, () => from = t.alpha, f => t.alpha = L(from, to, f));
        }

        // Stops the tweens started on this target, without completing them (no OnComplete).
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
