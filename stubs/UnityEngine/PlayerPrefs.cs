// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file that the host names.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> prefs = new Dictionary<string, object>();
        private static string path;

        /// <summary>Host-only: the file that Save writes; setting it reads the prefs saved there, or none.</summary>
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                prefs = new Dictionary<string, object>();
                if (path == null || !File.Exists(path)) return;
                foreach (KeyValuePair<string, JsonElement> e in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                    prefs[e.Key] = e.Value.ValueKind == JsonValueKind.Number ? (object)e.Value.GetInt32() : e.Value.GetString();
            }
        }

        public static void SetInt(string key, int value) { prefs[key] = value; }

        /// <summary>A missing key, or one holding a string, reads 0.</summary>
        public static int GetInt(string key)
        {
            object v;
            return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0;
        }

        public static void SetString(string key, string value) { prefs[key] = value; }

        /// <summary>A missing key, or one holding an int, reads empty.</summary>
        public static string GetString(string key)
        {
            object v;
            return prefs.TryGetValue(key, out v) && v is string ? (string)v : string.Empty;
        }

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }

        public static void DeleteKey(string key) { prefs.Remove(key); }

        public static void DeleteAll() { prefs.Clear(); }

        public static void Save()
        {
            if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(prefs));
        }
    }
}
