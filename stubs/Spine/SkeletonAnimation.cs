// Stand-in for Spine's SkeletonAnimation (Spine.Unity): a skeleton component that only plays its
// AnimationState over frames (see SkeletonPlayer). Own plain code written from the game's calls.
namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonPlayer
    {
    }
}
