// Stand-in for the Unity engine: GameObject, a named holder of components with exactly one Transform.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's GameObject, there are no tag, layer, scene or CompareTag members and no
    /// BroadcastMessage or SendMessageUpwards, and the constructor taking a list of component types
    /// is absent.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;

        // Inert: a loaded prefab template (no lifecycle, not found by Find) or a tree being built.
        internal bool m_Inert;
        internal JsonElement? m_PrefabJson;
        internal string m_PrefabSource;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
            PlayerLoop.Register(this);
        }

        internal GameObject(string name, bool inert)
        {
            this.name = name;
            m_Inert = inert;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = m_Transform.m_Parent;
                return m_ActiveSelf && (p is null || p.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            Refresh(this);
        }

        // Brings every behaviour of the subtree in line with its active state (Awake, OnEnable, OnDisable).
        internal static void Refresh(GameObject root)
        {
            if (root.m_Inert || root.m_Destroyed)
            {
                return;
            }
            foreach (GameObject go in root.Subtree())
            {
                bool active = go.activeInHierarchy;
                foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToArray())
                {
                    mb.SyncState();
                    if (!active)
                    {
                        PlayerLoop.StopCoroutines(mb, null);
                    }
                }
            }
        }

        // Makes a built tree live: registered, then Awake/OnEnable where active.
        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in root.Subtree())
            {
                go.m_Inert = false;
                PlayerLoop.Register(go);
            }
            Refresh(root);
        }

        internal List<GameObject> Subtree()
        {
            List<GameObject> list = new List<GameObject>();
            Collect(list);
            return list;
        }

        void Collect(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.gameObject.Collect(list);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type is null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: " + type + " is not a component type that can be added.");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_Transform is RectTransform))
                {
                    m_Transform.ReplaceWith(new RectTransform());
                }
                return type.IsInstanceOfType(m_Transform) ? m_Transform : null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (!(needed is null) && GetComponent(needed) is null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb)
            {
                mb.SyncState();
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.Shutdown();
            }
            m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        internal void DestroyTree()
        {
            if (m_Destroyed)
            {
                return;
            }
            List<GameObject> nodes = Subtree();
            m_Transform.Attach(null);
            List<MonoBehaviour> behaviours = nodes.SelectMany(n => n.m_Components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in behaviours)
            {
                mb.Disable();
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                mb.Shutdown();
            }
            foreach (GameObject n in nodes)
            {
                n.m_Destroyed = true;
                foreach (Component c in n.m_Components)
                {
                    c.m_Destroyed = true;
                }
                PlayerLoop.Unregister(n);
            }
        }

        // Component look-ups (destroyed components are skipped, as Unity does).
        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return m_Components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        // Over the active objects of the subtree.
        public T[] GetComponentsInChildren<T>()
        {
            return Subtree().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();
        }

        // A live active object by name, or by path "a/b/c" ("/a/b" starts at a root).
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                bool rooted = name.StartsWith("/");
                string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
                foreach (GameObject go in PlayerLoop.s_Live.ToArray())
                {
                    if (go.name != parts[0] || (rooted && !(go.m_Transform.m_Parent is null)))
                    {
                        continue;
                    }
                    Transform t = parts.Length == 1 ? go.m_Transform : go.m_Transform.Find(parts[1]);
                    if (!(t is null) && t.gameObject.activeInHierarchy)
                    {
                        return t.gameObject;
                    }
                }
                return null;
            }
            return PlayerLoop.s_Live.ToArray().FirstOrDefault(go => !go.m_Destroyed && go.name == name && go.activeInHierarchy);
        }

        // Calls the named method (any visibility) on every behaviour that has it, as UnitySendMessage does.
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            if (!m_Destroyed && !m_Inert && activeInHierarchy)
            {
                foreach (MonoBehaviour mb in m_Components.OfType<MonoBehaviour>().ToArray())
                {
                    received |= Lifecycle.Send(mb, methodName, value);
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
