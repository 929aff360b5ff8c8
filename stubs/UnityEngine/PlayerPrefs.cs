// Stand-in for UnityEngine.PlayerPrefs: a key/value file under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string loadedFrom;
        private static Dictionary<string, JToken> values = new Dictionary<string, JToken>();

        private static Dictionary<string, JToken> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (loadedFrom != file)
                {
                    loadedFrom = file;
                    values = File.Exists(file)
                        ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(file))
                        : new Dictionary<string, JToken>();
                }
                return values;
            }
        }

        private static void Set(string key, JToken value)
        {
            Values[key] = value;
            File.WriteAllText(loadedFrom, JsonConvert.SerializeObject(values));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        /// <summary>
        /// A value stored as another type is converted here; Unity returns defaultValue when the
        /// stored type differs.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out JToken v) ? v.Value<int>() : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out JToken v) ? v.Value<float>() : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out JToken v) ? v.Value<string>() : defaultValue; }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) File.WriteAllText(loadedFrom, JsonConvert.SerializeObject(values));
        }

        /// <summary>
        /// Does nothing because Set and DeleteKey already write the file, whereas Unity writes on
        /// Save or on quit.
        /// </summary>
        public static void Save()
        {
        }

        internal static void Reset()
        {
            loadedFrom = null;
        }
    }
}
