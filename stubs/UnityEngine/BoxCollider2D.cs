// Stand-in for the Unity engine (UnityEngine): BoxCollider2D, a box of size/offset scaled by the transform. Not Unity's code; written from the game's calls.
using System;

namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        Vector2 m_size = Vector2.one, m_offset;

        public Vector2 size { get => m_size; set => m_size = value; }

        public Vector2 offset { get => m_offset; set => m_offset = value; }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(m_offset), new Vector3(Math.Abs(m_size.x * s.x), Math.Abs(m_size.y * s.y), 0));
            }
        }
    }
}
