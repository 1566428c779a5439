// Stand-in for the Unity engine: builds GameObject trees from prefab descriptions (JSON) and clones live trees.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    // A description: {"name": "...", "active": true, "components": {"TypeName": {"field": value}}, "children": [...]}.
    internal static class Prefab
    {
        const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static bool s_LoadedBaseDirectory;

        // An inert tree: every object and component made first, then the fields set.
        internal static GameObject Build(JsonElement desc, string defaultName, string source)
        {
            List<(GameObject, JsonElement)> nodes = new List<(GameObject, JsonElement)>();
            GameObject root = BuildNode(desc, defaultName, null, nodes, source);
            foreach ((GameObject go, JsonElement d) in nodes)
            {
                if (!d.TryGetProperty("components", out JsonElement comps) || comps.ValueKind != JsonValueKind.Object)
                {
                    continue;
                }
                foreach (JsonProperty p in comps.EnumerateObject())
                {
                    Type t = FindComponentType(p.Name);
                    if (t == null || p.Value.ValueKind != JsonValueKind.Object)
                    {
                        continue;
                    }
                    Component c = go.m_Components.FirstOrDefault(t.IsInstanceOfType);
                    foreach (JsonProperty f in p.Value.EnumerateObject())
                    {
                        SetMember(c, f.Name, f.Value, root, source);
                    }
                }
            }
            return root;
        }

        static GameObject BuildNode(JsonElement d, string defaultName, Transform parent, List<(GameObject, JsonElement)> nodes, string source)
        {
            string name = d.TryGetProperty("name", out JsonElement n) && n.ValueKind == JsonValueKind.String ? n.GetString() : defaultName;
            GameObject go = new GameObject(name, true);
            if (d.TryGetProperty("active", out JsonElement a) && (a.ValueKind == JsonValueKind.False || a.ValueKind == JsonValueKind.True))
            {
                go.m_ActiveSelf = a.GetBoolean();
            }
            if (d.TryGetProperty("components", out JsonElement comps) && comps.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty p in comps.EnumerateObject())
                {
                    Type t = FindComponentType(p.Name);
                    if (t == null)
                    {
                        Debug.LogError("Prefab " + source + ": no component type named " + p.Name + ".");
                    }
                    else if (!go.m_Components.Any(c => c.GetType() == t))
                    {
                        go.AddComponent(t);
                    }
                }
            }
            if (!(parent is null))
            {
                go.m_Transform.Attach(parent);
            }
            nodes.Add((go, d));
            if (d.TryGetProperty("children", out JsonElement children) && children.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    BuildNode(child, "GameObject", go.m_Transform, nodes, source);
                }
            }
            return go;
        }

        // A simple or namespaced class name, searched in every loaded assembly (then the DLLs beside the host).
        internal static Type FindComponentType(string name)
        {
            lock (s_Types)
            {
                if (s_Types.TryGetValue(name, out Type cached))
                {
                    return cached;
                }
                Type found = Search(name);
                if (found == null && !s_LoadedBaseDirectory)
                {
                    s_LoadedBaseDirectory = true;
                    foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    {
                        try
                        {
                            Assembly.Load(AssemblyName.GetAssemblyName(dll));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    found = Search(name);
                }
                if (found != null)
                {
                    s_Types[name] = found;
                }
                return found;
            }
        }

        static Type Search(string name)
        {
            List<Type> matches = new List<Type>();
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                matches.AddRange(types.Where(t => (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract));
            }
            return matches.FirstOrDefault(t => t.FullName == name) ?? matches.FirstOrDefault();
        }

        // A field (any visibility, in the class or a base), else a property with a public setter.
        static void SetMember(object target, string member, JsonElement value, GameObject root, string source)
        {
            try
            {
                for (Type t = target.GetType(); t != null; t = t.BaseType)
                {
                    FieldInfo f = t.GetField(member, AllInstance);
                    if (f != null && !f.IsInitOnly)
                    {
                        f.SetValue(target, Convert(value, f.FieldType, root, source));
                        return;
                    }
                }
                PropertyInfo p = target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == member && x.SetMethod != null && x.SetMethod.IsPublic);
                if (p != null)
                {
                    p.SetValue(target, Convert(value, p.PropertyType, root, source));
                    return;
                }
                Debug.LogError("Prefab " + source + ": " + target.GetType().Name + " has no field " + member + ".");
            }
            catch (Exception e)
            {
                Debug.LogError("Prefab " + source + ": cannot set " + target.GetType().Name + "." + member + ": " + e.Message);
            }
        }

        static GameObject FindNode(GameObject root, string name, string source)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            GameObject go = root.Subtree().FirstOrDefault(x => x.name == name) ?? root.m_Transform.Find(name)?.gameObject;
            if (go is null)
            {
                Debug.LogError("Prefab " + source + ": no object named " + name + ".");
            }
            return go;
        }

        static object Convert(JsonElement v, Type type, GameObject root, string source)
        {
            if (v.ValueKind == JsonValueKind.Null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(GameObject))
            {
                return FindNode(root, v.GetString(), source);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = FindNode(root, v.GetString(), source);
                return go?.GetComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return Resources.Load(v.GetString(), type);
            }
            if (type.IsArray)
            {
                object[] items = v.EnumerateArray().Select(e => Convert(e, type.GetElementType(), root, source)).ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement e in v.EnumerateArray())
                {
                    list.Add(Convert(e, type.GetGenericArguments()[0], root, source));
                }
                return list;
            }
            if (type == typeof(string))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            }
            if (type.IsEnum)
            {
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true) : Enum.ToObject(type, v.GetInt64());
            }
            if (type == typeof(bool))
            {
                return v.ValueKind == JsonValueKind.String ? bool.Parse(v.GetString()) : v.GetBoolean();
            }
            if (type == typeof(char))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString()[0] : (char)v.GetInt32();
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                decimal d = v.ValueKind == JsonValueKind.String ? decimal.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDecimal();
                return System.Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
            }
            return JsonSerializer.Deserialize(v.GetRawText(), type, new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true });
        }

        // A new inert tree with the same names, flags and components; serialized fields are copied and
        // references inside the tree point at the copies.
        internal static GameObject Clone(GameObject source)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject root = CloneNode(source, null, map, pairs);
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, from.GetType(), typeof(Component), map, 0);
            }
            return root;
        }

        static GameObject CloneNode(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject g = new GameObject(s.name, true);
            g.m_ActiveSelf = s.m_ActiveSelf;
            if (s.m_Transform is RectTransform)
            {
                g.AddComponent(typeof(RectTransform));
            }
            g.m_Transform.CopyFrom(s.m_Transform);
            map[s] = g;
            map[s.m_Transform] = g.m_Transform;
            foreach (Component c in s.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component n = g.m_Components.FirstOrDefault(x => x.GetType() == c.GetType() && !map.Values.Contains(x)) ?? g.AddComponent(c.GetType());
                map[c] = n;
                pairs.Add((c, n));
            }
            if (!(parent is null))
            {
                g.m_Transform.Attach(parent);
            }
            foreach (Transform child in s.m_Transform.m_Children.ToArray())
            {
                CloneNode(child.gameObject, g.m_Transform, map, pairs);
            }
            return g;
        }

        static void CopyFields(object from, object to, Type type, Type stop, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != null && t != stop; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AllInstance))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || !IsSerializable(f.FieldType)
                        || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                    {
                        continue;
                    }
                    f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
                }
            }
        }

        // What Unity serializes: plain values, engine objects and structs, arrays and lists, [Serializable] classes.
        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                // A nested element type passes this check whenever its innermost type is
                // serializable, so a jagged array such as int[][] is copied here. Unity does not
                // serialize arrays or lists nested directly inside another array or list.
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                // By the same recursion, List<List<T>> and List<T[]> count as serializable here
                // and get copied, though Unity skips such nested collections.
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            if (t.IsValueType && t.Namespace == "UnityEngine")
            {
                return true;
            }
            // UnityEvent fields fail this check, so a clone keeps whatever its new component was
            // constructed with. Unity serializes UnityEvents and carries their persistent
            // listeners over on Instantiate.
            if (typeof(Delegate).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t) || (t.Namespace ?? "").StartsWith("System"))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract;
        }

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            // Value types come back as they are, so a [Serializable] struct that holds a list or
            // array shares that reference with the source, while Unity copies the struct's
            // serialized contents. A null field of a [Serializable] class type also stays null
            // here. Unity has no null for such fields, so it gives the copy a fresh instance.
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list)
                {
                    copy.Add(CloneValue(item, map, depth));
                }
                return copy;
            }
            if (depth >= 10)
            {
                return null;
            }
            object instance;
            try
            {
                instance = Activator.CreateInstance(v.GetType(), true);
            }
            catch (MissingMethodException)
            {
                instance = RuntimeHelpers.GetUninitializedObject(v.GetType());
            }
            CopyFields(v, instance, v.GetType(), typeof(object), map, depth + 1);
            return instance;
        }

        // The object in the new tree that stands where original stood in the source tree.
        internal static Object Corresponding(Object original, GameObject sourceRoot, GameObject newRoot)
        {
            if (original is GameObject)
            {
                return newRoot;
            }
            Component c = (Component)original;
            List<int> path = new List<int>();
            for (Transform t = c.transform; !ReferenceEquals(t, sourceRoot.m_Transform); t = t.m_Parent)
            {
                path.Insert(0, t.m_Parent.m_Children.IndexOf(t));
            }
            Transform target = newRoot.m_Transform;
            foreach (int i in path)
            {
                target = target.m_Children[i];
            }
            int k = c.gameObject.m_Components.Where(x => x.GetType() == c.GetType()).ToList().IndexOf(c);
            return target.gameObject.m_Components.Where(x => x.GetType() == c.GetType()).ElementAtOrDefault(k);
        }
    }
}
