// Stand-in for the Unity engine (UnityEngine): Transform, the hierarchy node with a 2D pose (position, Z rotation, scale). Not Unity's code; written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores a local position, a local scale and a single Z angle, and derives world values by
    /// walking up the parent chain. Unlike Unity, which keeps a full 3D rotation, every rotation
    /// setter keeps only the Z angle and Rotate ignores X and Y. SetParent also takes the object
    /// out of the host's root and prefab lists when it gains a parent, and puts it back among the
    /// roots when it loses one.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 lp, ls = Vector3.one;
        internal float lrz;

        public Transform parent { get => parentT; set => SetParent(value, true); }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentT != null)
                {
                    t = t.parentT;
                }
                return t;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT))
            {
                return;
            }
            Vector3 wp = position, wl = lossyScale;
            float wr = worldRz;
            if (parentT != null)
            {
                parentT.children.Remove(this);
            }
            else
            {
                EngineHost.roots.Remove(m_GameObject);
                EngineHost.prefabs.Remove(m_GameObject);
            }
            parentT = p;
            if (p == null)
            {
                EngineHost.roots.Add(m_GameObject);
            }
            else
            {
                m_GameObject.prefab = false;
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = wp;
                lrz = wr - (p == null ? 0 : p.worldRz);
                Vector3 pl = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(wl.x, pl.x), Div(wl.y, pl.y), Div(wl.z, pl.z));
            }
            EngineHost.Refresh(m_GameObject);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentT == null)
            {
                return;
            }
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Max(0, Math.Min(index, parentT.children.Count)), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public Vector3 localPosition { get => lp; set => lp = value; }

        public Vector3 localScale { get => ls; set => ls = value; }

        public Quaternion localRotation { get => Quaternion.Euler(0, 0, lrz); set => lrz = value.eulerAngles.z; }

        public Vector3 localEulerAngles { get => new Vector3(0, 0, Norm(lrz)); set => lrz = value.z; }

        float worldRz
        {
            get { return parentT == null ? lrz : parentT.worldRz + lrz; }
        }

        public Quaternion rotation { get => Quaternion.Euler(0, 0, worldRz); set => lrz = value.eulerAngles.z - (parentT == null ? 0 : parentT.worldRz); }

        public Vector3 eulerAngles { get => new Vector3(0, 0, Norm(worldRz)); set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        public void Rotate(Vector3 eulers) => lrz += eulers.z;

        public Vector3 position { get => parentT == null ? lp : parentT.TransformPoint(lp); set => lp = parentT == null ? value : parentT.InverseTransformPoint(value); }

        public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = Quaternion.Euler(0, 0, lrz) * Vector3.Scale(p, ls) + lp;
            return parentT == null ? q : parentT.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentT == null ? p : parentT.InverseTransformPoint(p);
            q = Quaternion.Euler(0, 0, -lrz) * (q - lp);
            return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        static float Norm(float deg)
        {
            deg %= 360f;
            return deg < 0 ? deg + 360f : deg;
        }
    }
}
