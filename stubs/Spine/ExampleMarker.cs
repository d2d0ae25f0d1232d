// Stand-in for Spine's example scripts (Spine.Unity.Example): none is used; this type only lets
// `using Spine.Unity.Example;` compile.
namespace Spine.Unity.Example
{
    public static class ExampleMarker
    {
    }
}
