// Stand-in for the Unity engine (UnityEngine): SpriteRenderer, a sprite drawn in the world, sized by the sprite and the transform's scale. Not Unity's code; written from the game's calls.
using System;

namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                {
                    return base.bounds;
                }
                Vector3 s = transform.lossyScale, size = sprite.bounds.size;
                return new Bounds(transform.TransformPoint(sprite.bounds.center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }
}
