// Stand-in for UnityEngine.Resources, TextAsset and ScriptableObject: registered prefabs, else files under the build output's Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text
        {
            get
            {
                // a UTF-8 byte order mark is not part of the text
                if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
                    return Encoding.UTF8.GetString(data, 3, data.Length - 3);
                return Encoding.UTF8.GetString(data);
            }
        }
        public byte[] bytes { get { return (byte[])data.Clone(); } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> fileCache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static void ClearCache() { fileCache.Clear(); }

        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Replace('\\', '/').Trim('/');
            var prefab = Engine.LoadPrefab(path);
            if (prefab != null)
            {
                if (systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
                if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return prefab.GetComponent(systemTypeInstance);
                return null;
            }
            string file = FindFile(path);
            if (file == null) return null;
            string key = systemTypeInstance.Name + ":" + file;
            Object o;
            if (fileCache.TryGetValue(key, out o) && o) return o;
            o = FromFile(file, systemTypeInstance);
            if (o != null) fileCache[key] = o;
            return o;
        }

        static Object FromFile(string file, Type type)
        {
            byte[] bytes = File.ReadAllBytes(file);
            string name = Path.GetFileNameWithoutExtension(file);
            // A file loads only as a TextAsset, so a request for Texture2D, Sprite or another type
            // gives null, where Unity imports images as textures.
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            var ta = new TextAsset(bytes);
            ta.name = name;
            return ta;
        }

        // "Dir/name": a file in Resources/Dir named "name" plus an extension (or exactly "name")
        static string FindFile(string path)
        {
            string dir = Folder;
            string rel = Path.GetDirectoryName(path.Replace('/', Path.DirectorySeparatorChar));
            if (!string.IsNullOrEmpty(rel)) dir = Path.Combine(dir, rel);
            if (!Directory.Exists(dir)) return null;
            string leaf = Path.GetFileName(path);
            string exact = null;
            foreach (var f in Directory.GetFiles(dir))
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(f), leaf, StringComparison.OrdinalIgnoreCase)) return f;
                // A leaf that includes its extension also matches here, while Unity's Load finds
                // nothing for "name.txt".
                if (string.Equals(Path.GetFileName(f), leaf, StringComparison.OrdinalIgnoreCase)) exact = f;
            }
            return exact;
        }
    }
}
