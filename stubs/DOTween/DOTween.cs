// Stand-in for DOTween (DG.Tweening): the static entry point and the frame driver of all tweens.
// Own plain code written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // Tweens autoplay from the next tick. The runner is made again after the host's Reset
        // destroyed it; tweens from the old world are dropped then.
        internal static T Add<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                foreach (Tween old in tweens)
                {
                    old.done = true;
                }
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Tick(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.done)
                {
                    continue;
                }
                if (t.TargetGone())
                {
                    Kill(t);
                    continue;
                }
                float to = t.position + dt;
                bool end = to >= t.FullLength;
                t.Goto(end ? t.FullLength : to);
                if (end)
                {
                    Complete(t);
                }
            }
        }

        internal static void Kill(Tween t)
        {
            t.done = true;
            tweens.Remove(t);
        }

        internal static void Complete(Tween t)
        {
            Kill(t);
            if (t.onComplete != null)
            {
                t.onComplete();
            }
        }

        internal static int Kill(Object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                Tweener tw = t as Tweener;
                if (tw == null || t.done || !ReferenceEquals(tw.target, target))
                {
                    continue;
                }
                n++;
                if (complete && t.loops >= 0)
                {
                    t.Goto(t.FullLength);
                    Complete(t);
                }
                else
                {
                    Kill(t);
                }
            }
            return n;
        }
    }

    // Hidden DontDestroyOnLoad component whose Update advances every tween.
    class TweenRunner : MonoBehaviour
    {
        void Update()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }
}
