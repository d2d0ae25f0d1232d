// Stand-in for Spine's SkeletonGraphic (Spine.Unity, a UI skeleton): only plays its AnimationState
// over frames (see SkeletonPlayer). Own plain code written from the game's calls.
namespace Spine.Unity
{
    public class SkeletonGraphic : SkeletonPlayer
    {
    }
}
