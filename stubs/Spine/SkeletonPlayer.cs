// Stand-in for Spine (Spine.Unity): the part SkeletonAnimation and SkeletonGraphic share here, a
// component that only plays its AnimationState over frames. Own plain code written from the game's calls.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonPlayer : MonoBehaviour
    {
        public Spine.AnimationState state;

        public SkeletonPlayer()
        {
            state = new Spine.AnimationState { owner = this };
        }

        // A copy made by Instantiate gets its own state.
        void Awake()
        {
            if (!ReferenceEquals(state.owner, this))
            {
                state = new Spine.AnimationState { owner = this };
            }
        }

        public Spine.AnimationState AnimationState
        {
            get { return state; }
        }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}
