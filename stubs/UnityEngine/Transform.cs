// Stand-in for the Unity engine (UnityEngine.Transform): the parent/child tree of GameObjects with
// local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return m_children.Count; } }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == m_parent) return;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = newParent;
            if (newParent != null) newParent.m_children.Add(this);
            if (worldPositionStays)
            {
                rotation = rot;
                Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                position = pos;
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive) EngineLoop.HierarchyActiveChanged(gameObject, isActive);
        }

        private static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 scaled = Vector3.Scale(localScale, p);
            Vector3 local = localPosition + localRotation * scaled;
            return m_parent == null ? local : m_parent.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (local - localPosition);
            return new Vector3(Div(unrotated.x, localScale.x), Div(unrotated.y, localScale.y), Div(unrotated.z, localScale.z));
        }

        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

        /// <summary>
        /// A bad index throws the list's ArgumentOutOfRangeException. Unity throws a UnityException
        /// for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return m_children[index]; }
        /// <summary>
        /// A transform with no parent is left where it is. Unity also reorders root objects in the
        /// scene this way.
        /// </summary>
        public void SetSiblingIndex(int index) { if (m_parent != null) { m_parent.m_children.Remove(this); m_parent.m_children.Insert(System.Math.Min(index, m_parent.m_children.Count), this); } }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        /// <summary>
        /// The enumerator walks a snapshot of the children, so reparenting a child during a foreach
        /// still visits every child taken at the start. Unity's enumerator reads the live child
        /// list by index, so such changes make it skip children.
        /// </summary>
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
    }
}
