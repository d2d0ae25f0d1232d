// Stand-in for the Unity engine (UnityEngine): Physics2D, the point query over the scene's active, enabled 2D colliders. Not Unity's code; written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            var hits = new List<Collider2D>();
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    if (c.OverlapPoint(point))
                    {
                        hits.Add(c);
                    }
                }
            }
            return hits.ToArray();
        }
    }
}
