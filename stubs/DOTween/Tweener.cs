// Stand-in for DOTween (DG.Tweening): a tween of one value of one target.
// Own plain code written from the game's calls.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        internal UnityEngine.Object target;
        internal Action begin;
        internal Action<float> apply;

        internal override void Begin()
        {
            begin();
        }

        internal override void Render(float frac, int loop)
        {
            apply(Eval(ease, frac));
        }

        // Unity's == : a destroyed target equals null.
        internal override bool TargetGone()
        {
            return target == null;
        }

        static float Eval(Ease ease, float t)
        {
            const float s = 1.70158f;
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutCirc: return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.OutBack: return 1f + (s + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + s * (t - 1f) * (t - 1f);
                case Ease.InBack: return (s + 1f) * t * t * t - s * t * t;
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }
}
