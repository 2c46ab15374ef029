// Stand-in for the Unity engine's PlayerPrefs (not Unity's code): key/value settings kept in PlayerPrefs.json
// under Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_data;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Data => s_data ??= File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
            : new Dictionary<string, object>();

        internal static void Reload() => s_data = null;

        static void Set(string key, object value)
        {
            Data[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Unity's PlayerPrefs keeps changes in memory until PlayerPrefs.Save or the
            // application quits, but this stub rewrites the whole file on every SetInt or
            // SetString.
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_data, Formatting.Indented));
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static int GetInt(string key, int defaultValue = 0)
            => Data.TryGetValue(key, out var v) && (v is long || v is int) ? System.Convert.ToInt32(v) : defaultValue;

        public static string GetString(string key, string defaultValue = "")
            => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static bool HasKey(string key) => Data.ContainsKey(key);
    }
}
