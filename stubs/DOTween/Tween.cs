// Stand-in for DOTween (DG.Tweening): the tween base class with its timing (delay, loops, yoyo).
// Own plain code written from the game's calls.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, OutQuad, OutCirc, OutBack, InBack }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal float delay, duration, position;
        internal int loops = 1, lastLoop;
        internal LoopType loopType;
        internal Ease ease;
        internal TweenCallback onComplete;
        internal bool started, done;

        internal float FullLength
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        // Start values are captured here, when the delay is over.
        internal abstract void Begin();
        internal abstract void Render(float frac, int loop);
        internal abstract bool TargetGone();

        // Puts the tween at time t, its delay included.
        internal void Goto(float t)
        {
            position = t;
            if (t < delay)
            {
                if (started)
                {
                    Render(0f, 0);
                }
                return;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            float p = t - delay, frac = 1f;
            int loop = 0;
            if (loops >= 0 && p >= duration * loops)
            {
                loop = loops - 1;
            }
            else if (duration > 0f)
            {
                loop = (int)(p / duration);
                frac = (p - loop * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                frac = 1f - frac;
            }
            Render(frac, loop);
        }
    }
}
