// Stand-in for DOTween (DG.Tweening): a sequence of tweens played one after another.
// Own plain code written from the game's calls.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        readonly List<float> starts = new List<float>();

        // The appended tween is then driven by the sequence only; its own delay counts here.
        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add(t);
            starts.Add(duration);
            duration += t.FullLength;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override void Begin()
        {
        }

        /// <summary>
        /// The sequence's own ease is never applied here, because frac drives the children
        /// unchanged, so SetEase on a Sequence does nothing in this stub, unlike DOTween, where the
        /// ease shapes the whole timeline.
        /// </summary>
        internal override void Render(float frac, int loop)
        {
            if (loop != lastLoop)
            {
                lastLoop = loop;
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    if (items[i].started)
                    {
                        items[i].Goto(0f);
                    }
                }
            }
            float at = frac * duration;
            for (int i = 0; i < items.Count; i++)
            {
                if (frac < 1f && at < starts[i])
                {
                    break;
                }
                float t = frac >= 1f ? items[i].FullLength : Math.Min(at - starts[i], items[i].FullLength);
                if (t != items[i].position || !items[i].started)
                {
                    items[i].Goto(t);
                }
            }
        }

        internal override bool TargetGone()
        {
            foreach (Tween t in items)
            {
                if (t.TargetGone())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
