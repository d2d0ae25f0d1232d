// Stand-in for the Unity engine (UnityEngine): RectTransform, a UI Transform with a size (anchoredPosition is the local x/y). Not Unity's code; written from the game's calls.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 m_size = new Vector2(100, 100), m_pivot = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get => m_size; set => m_size = value; }

        public Vector2 pivot { get => m_pivot; set => m_pivot = value; }

        public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }

        public Rect rect => new Rect(-m_size.x * m_pivot.x, -m_size.y * m_pivot.y, m_size.x, m_size.y);

        internal void TakeOver(Transform old)
        {
            parentT = old.parentT;
            children = old.children;
            lp = old.lp;
            ls = old.ls;
            lrz = old.lrz;
            foreach (Transform c in children)
            {
                c.parentT = this;
            }
            if (parentT != null)
            {
                parentT.children[parentT.children.IndexOf(old)] = this;
            }
        }
    }
}
