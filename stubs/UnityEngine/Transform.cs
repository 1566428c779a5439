// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, sibling order, plain positions).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // World values are kept simple: world position = parent world position + local position.
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            // Unlike Unity, this ignores parent rotation and scale: a child at local (1,0,0) under
            // a parent at (5,0,0) with scale 2 reports (6,0,0) here, where Unity gives (7,0,0).
            get { return m_Parent is null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent is null ? value : value - m_Parent.position; }
        }

        public Quaternion rotation
        {
            get { return m_Parent is null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent is null ? value : Quaternion.Euler(value.eulerAngles - m_Parent.rotation.eulerAngles); }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        // Parenting under an inactive parent makes the object inactive in the hierarchy.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!(p is null) && (p.m_Destroyed || p == this || p.IsChildOf(this)))
            {
                Debug.LogError("SetParent: cannot parent " + name + " under " + p.name + ".");
                return;
            }
            Vector3 world = position;
            Quaternion worldRotation = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = world;
                rotation = worldRotation;
            }
            GameObject.Refresh(gameObject);
        }

        // Moves this transform to the end of p's children (or to the root), without lifecycle calls.
        internal void Attach(Transform p)
        {
            m_Parent?.m_Children.Remove(this);
            m_Parent = p;
            p?.m_Children.Add(this);
        }

        // Swaps this transform for another (a RectTransform) in place.
        internal void ReplaceWith(Transform other)
        {
            other.m_GameObject = m_GameObject;
            other.CopyFrom(this);
            other.m_Parent = m_Parent;
            if (!(m_Parent is null))
            {
                m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = other;
            }
            other.m_Children = m_Children;
            foreach (Transform child in m_Children)
            {
                child.m_Parent = other;
            }
            m_Children = new List<Transform>();
            m_GameObject.m_Components[m_GameObject.m_Components.IndexOf(this)] = other;
            m_GameObject.m_Transform = other;
            m_Destroyed = true;
        }

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }

        // A child by name, or a descendant by path "a/b/c"; inactive children are found too.
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                current = current.m_Children.FirstOrDefault(c => c.name == part);
                if (current is null)
                {
                    return null;
                }
            }
            return current;
        }

        // An index past the end places the transform last.
        public void SetSiblingIndex(int index)
        {
            if (m_Parent is null)
            {
                return;
            }
            List<Transform> list = m_Parent.m_Children;
            list.Remove(this);
            list.Insert(System.Math.Min(index, list.Count), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; !(t is null); t = t.m_Parent)
            {
                if (ReferenceEquals(t, p))
                {
                    return true;
                }
            }
            return false;
        }

    }

    /// <summary>
    /// Unity's RectTransform adds anchors, pivot, sizeDelta and rect; this one has no members of
    /// its own and acts as a plain Transform.
    /// </summary>
    public sealed class RectTransform : Transform
    {
    }
}
