// Stand-in for the Unity engine: Object, the base of every engine object, with Unity's "fake null".
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;

        int m_InstanceId = ++s_NextId;
        string m_Name = "";

        // True once the object is destroyed: it then compares equal to null.
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        static bool IsNull(Object o)
        {
            return o is null || o.m_Destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn)
            {
                return xn && yn;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            if (other is null)
            {
                return IsNull(this);
            }
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Instantiate: a loaded prefab is built afresh from its description, a live object is cloned.
        public static Object Instantiate(Object original)
        {
            return Spawn(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Spawn(original, parent);
        }

        static Object Spawn(Object original, Transform parent)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Anything that is neither a GameObject nor a Component is copied with
            // MemberwiseClone, so the copy shares its arrays, lists and other reference-typed
            // fields with the original. Unity instead copies such an object, for example a
            // ScriptableObject, through serialization, which gives the clone its own copies of
            // those serialized collections.
            if (source is null)
            {
                // An asset: a shallow copy with its own identity.
                Object copy = (Object)original.MemberwiseClone();
                copy.m_InstanceId = ++s_NextId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = source.m_PrefabJson.HasValue
                ? Prefab.Build(source.m_PrefabJson.Value, source.name, source.m_PrefabSource)
                : Prefab.Clone(source);
            root.name = source.name + "(Clone)";
            if (!(parent is null))
            {
                root.transform.SetParent(parent, false);
            }
            if (parent is null || !parent.gameObject.m_Inert)
            {
                GameObject.Activate(root);
            }
            return Prefab.Corresponding(original, source, root);
        }

        // Destroy happens at the end of the current frame (or after t seconds of game time).
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            PlayerLoop.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component c)
            {
                c.gameObject.RemoveComponent(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        // Over live objects whose GameObject is active in the hierarchy.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in PlayerLoop.s_Live.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }
    }
}
