// Stand-in for the Unity engine: Resources, reading Assets/Resources (prefab descriptions and text files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    // A path has no extension. "<path>.prefab" is a GameObject template (inert: no Awake, not found by
    // Find); a text file becomes a TextAsset; a missing Sprite/Texture/AudioClip is a blank placeholder.
    public static class Resources
    {
        /// <summary>
        /// Unity also loads .bytes, .xml and .csv files, among others, as a TextAsset; this stub
        /// looks only for .txt and .json, so any other text file gives null.
        /// </summary>
        static readonly string[] s_TextExtensions = { ".txt", ".json" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly string s_Root = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            path = (path ?? "").Replace('\\', '/').Trim('/');
            string last = path.Substring(path.LastIndexOf('/') + 1);
            string key = path.ToLowerInvariant();
            if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject template = (GameObject)Cached("prefab|" + key, () => LoadPrefab(path, last));
                if (!(template is null))
                {
                    return type.IsInstanceOfType(template) ? template : template.GetComponent(type);
                }
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                Object text = Cached("text|" + key, () =>
                {
                    string file = Resolve(path, s_TextExtensions);
                    return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = last };
                });
                if (!(text is null))
                {
                    return text;
                }
            }
            // Unity's Resources.Load returns null when no asset is found at the path. This stub
            // instead returns a new blank Sprite, AudioClip or Texture2D named after the last path
            // part and caches it like a real asset, so a missing image or sound never gives null
            // here.
            if (type != typeof(Object) && (typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite) || type == typeof(AudioClip)))
            {
                return Cached(type.FullName + "|" + key, () => Placeholder(type, last));
            }
            return null;
        }

        static Object Cached(string key, Func<Object> load)
        {
            lock (s_Cache)
            {
                if (!s_Cache.TryGetValue(key, out Object o))
                {
                    o = load();
                    if (!(o is null))
                    {
                        s_Cache[key] = o;
                    }
                }
                return o;
            }
        }

        static Object Placeholder(Type type, string name)
        {
            if (type == typeof(Sprite))
            {
                return new Sprite { name = name };
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip { name = name };
            }
            return new Texture2D { name = name };
        }

        static GameObject LoadPrefab(string path, string last)
        {
            string file = Resolve(path, new[] { ".prefab" });
            if (file == null)
            {
                return null;
            }
            JsonElement desc;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
                {
                    desc = doc.RootElement.Clone();
                }
            }
            catch (JsonException e)
            {
                Debug.LogError("Prefab " + path + " is not valid JSON: " + e.Message);
                return null;
            }
            GameObject template = Prefab.Build(desc, last, path);
            template.m_PrefabJson = desc;
            template.m_PrefabSource = path;
            return template;
        }

        // The file for path with one of the extensions; folder and file names match ignoring case.
        static string Resolve(string path, string[] extensions)
        {
            string[] parts = path.Split('/');
            string dir = s_Root;
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
            {
                dir = Match(dir, parts[i], true);
            }
            if (dir == null)
            {
                return null;
            }
            return extensions.Select(ext => Match(dir, parts[parts.Length - 1] + ext, false)).FirstOrDefault(f => f != null);
        }

        static string Match(string dir, string name, bool directory)
        {
            if (name.Length == 0 || !Directory.Exists(dir))
            {
                return null;
            }
            string exact = Path.Combine(dir, name);
            if (directory ? Directory.Exists(exact) : File.Exists(exact))
            {
                return exact;
            }
            string[] entries = directory ? Directory.GetDirectories(dir) : Directory.GetFiles(dir);
            return entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase));
        }

        // Done on the next frame; reading asset before then loads at once.
        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest(path, typeof(Object));
        }

    }

    public sealed class ResourceRequest : AsyncOperation
    {
        readonly string m_Path;
        readonly Type m_Type;
        Object m_Asset;

        internal ResourceRequest(string path, Type type)
        {
            m_Path = path;
            m_Type = type;
        }

        public Object asset
        {
            get
            {
                if (!isDone)
                {
                    PlayerLoop.s_Pending.Remove(this);
                    Complete();
                }
                return m_Asset;
            }
        }

        internal override void Complete()
        {
            if (!isDone)
            {
                m_Asset = Resources.Load(m_Path, m_Type);
            }
            base.Complete();
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        string m_Text;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Text = text ?? "";
            m_Bytes = Encoding.UTF8.GetBytes(m_Text);
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text
        {
            get
            {
                if (m_Text == null)
                {
                    m_Text = Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF');
                }
                return m_Text;
            }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
