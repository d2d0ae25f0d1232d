// Stand-in for the Unity engine (UnityEngine): Rect, an axis-aligned rectangle. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 size => new Vector2(width, height);

    }
}
