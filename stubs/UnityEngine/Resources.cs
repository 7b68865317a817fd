// Stand-in for the Unity engine (UnityEngine.Resources, TextAsset): assets are read from the
// Resources folder copied beside the program. .xml/.txt/.csv/.bytes give a TextAsset, .json fills
// a ScriptableObject (of the class its "m_Script" entry names, else of the asked type), an empty
// .prefab gives a blank placeholder GameObject. A
// missing asset gives null, and LoadAll an empty array. A loaded asset is kept, as in the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] s_textExtensions = { ".xml", ".txt", ".csv", ".bytes" };
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string basePath = Path.Combine(Root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(basePath);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(basePath);
            foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (Path.GetFileNameWithoutExtension(file) != stem) continue;
                Object asset = LoadFile(file, systemTypeInstance);
                if (asset != null) return asset;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path.Replace('\\', '/'));
            // Only a folder path gives results; a path naming one asset gives an empty array.
            // Unity's LoadAll returns that single asset.
            if (!Directory.Exists(dir)) return new T[0];
            List<T> found = new List<T>();
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                if (LoadFile(file, typeof(T)) is T asset) found.Add(asset);
            return found.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (string key in s_loaded.Where(kv => kv.Value == assetToUnload).Select(kv => kv.Key).ToArray()) s_loaded.Remove(key);
        }

        /// <summary>
        /// This forgets every cached asset, whether or not it is still referenced, so later loads
        /// build new objects. Unity unloads only the assets nothing refers to.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { s_loaded.Clear(); return new AsyncOperation(); }

        /// <summary>The asset's script: the class named by its "m_Script" entry, as an engine asset
        /// records it, else the asked type when that is a concrete ScriptableObject.</summary>
        private static Type ScriptType(JsonElement root, Type asked)
        {
            if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("m_Script", out JsonElement name))
                return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name.GetString())).FirstOrDefault(t => t != null && typeof(ScriptableObject).IsAssignableFrom(t));
            return typeof(ScriptableObject).IsAssignableFrom(asked) && !asked.IsAbstract ? asked : null;
        }

        private static Object LoadFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            // The cache key includes the asked type. Loading one file as Object and then as
            // TextAsset therefore yields two distinct objects, whereas Unity returns the same
            // asset both times.
            string key = file + "|" + type.FullName;
            if (s_loaded.TryGetValue(key, out Object cached)) return cached;
            Object asset = null;
            string name = Path.GetFileNameWithoutExtension(file);
            if (s_textExtensions.Contains(ext) && type.IsAssignableFrom(typeof(TextAsset)))
                asset = new TextAsset(File.ReadAllBytes(file)) { name = name };
            else if (ext == ".prefab" && type.IsAssignableFrom(typeof(GameObject)))
                asset = new GameObject(name, true);
            else if (ext == ".json")
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    Type script = ScriptType(doc.RootElement, type);
                    if (script == null || !type.IsAssignableFrom(script)) return null;
                    ScriptableObject so = (ScriptableObject)Activator.CreateInstance(script, true);
                    Serialization.Fill(so, doc.RootElement);
                    so.name = name;
                    EngineLoop.CallLifecycle(so, "OnEnable");
                    asset = so;
                }
            }
            if (asset != null) s_loaded[key] = asset;
            return asset;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public byte[] bytes { get { return m_bytes; } }
        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(m_bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public override string ToString() { return text; }
    }
}
