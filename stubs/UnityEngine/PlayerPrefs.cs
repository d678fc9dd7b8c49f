// Stand-in for UnityEngine.PlayerPrefs: typed keys kept in a JSON file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Entry { public string type; public string value; }

        static Dictionary<string, Entry> prefs;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, Entry> Prefs
        {
            get
            {
                string path = FilePath;
                if (prefs == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    prefs = null;
                    if (File.Exists(path))
                    {
                        try
                        {
                            prefs = JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(path));
                        }
                        catch (JsonException)
                        {
                            prefs = null;
                        }
                    }
                    if (prefs == null) prefs = new Dictionary<string, Entry>();
                }
                return prefs;
            }
        }

        internal static void Reload() { prefs = null; }

        static void Set(string key, string type, string value)
        {
            Prefs[key] = new Entry { type = type, value = value };
            // Every Set writes the whole file at once; Unity keeps changes in memory until Save is
            // called or the application quits.
            Save();
        }

        static Entry Get(string key, string type)
        {
            Entry e;
            return Prefs.TryGetValue(key, out e) && e.type == type ? e : null;
        }

        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }

        public static int GetInt(string key, int defaultValue)
        {
            var e = Get(key, "int");
            return e == null ? defaultValue : int.Parse(e.value, System.Globalization.CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue)
        {
            var e = Get(key, "string");
            return e == null ? defaultValue : e.value;
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented));
        }
    }
}
