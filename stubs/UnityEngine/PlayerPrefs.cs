// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): a key/value store kept in one JSON file
// in Application.persistentDataPath, read on first use and written by Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_values;
        private static string s_loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (s_values == null || s_loadedFrom != path)
                {
                    s_loadedFrom = path;
                    s_values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return s_values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue; }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }

        /// <summary>Drops the values held in memory, as the end of the process does.</summary>
        internal static void Forget() { s_values = null; }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }
}
