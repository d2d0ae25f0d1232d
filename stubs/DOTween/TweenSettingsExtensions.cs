// Stand-in for DOTween (DG.Tweening): the chained settings of a tween (delay, ease, loops, callback).
// Own plain code written from the game's calls.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return t.SetLoops(loops, LoopType.Restart);
        }

        // -1 loops forever; such a tween never completes.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        // Called from a later frame, after delay + duration x loops; never when killed.
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // Tweens autoplay, so this only keeps the chain.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        // Waits in a coroutine until the tween completes or is killed.
        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenWait(t);
        }

        class TweenWait : CustomYieldInstruction
        {
            readonly Tween tween;

            public TweenWait(Tween tween)
            {
                this.tween = tween;
            }

            public override bool keepWaiting
            {
                get { return !tween.done; }
            }
        }
    }
}
