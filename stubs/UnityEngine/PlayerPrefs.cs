// Stand-in for UnityEngine's PlayerPrefs (the engine is not here): int, float and string values by
// key, kept in PlayerPrefs.json under Application.persistentDataPath as
// {"ints": {...}, "floats": {...}, "strings": {...}}. Loaded at engine start (or on first use) and
// written at the end of any frame in which they changed, and by Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static bool changed;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            changed = true;
        }

        public static void Save()
        {
            if (values == null)
            {
                return;
            }
            var file = new Dictionary<string, object>
            {
                { "ints", Typed<int>() },
                { "floats", Typed<float>() },
                { "strings", Typed<string>() }
            };
            string path = FilePath;
            // The values are written as a JSON file through a .tmp file that then replaces the old
            // one, and Save writes nothing until a read or write has loaded them; Unity instead
            // keeps PlayerPrefs in a platform store, such as the registry on Windows.
            File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(path + ".tmp", path, true);
            changed = false;
        }

        /// <summary>Reads the file of the current persistent data path (engine start).</summary>
        internal static void Load()
        {
            values = new Dictionary<string, object>();
            changed = false;
            string path = FilePath;
            if (!File.Exists(path))
            {
                return;
            }
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                JsonElement root = document.RootElement;
                if (root.TryGetProperty("ints", out JsonElement ints))
                {
                    foreach (JsonProperty p in ints.EnumerateObject())
                    {
                        values[p.Name] = p.Value.GetInt32();
                    }
                }
                if (root.TryGetProperty("floats", out JsonElement floats))
                {
                    foreach (JsonProperty p in floats.EnumerateObject())
                    {
                        values[p.Name] = p.Value.GetSingle();
                    }
                }
                if (root.TryGetProperty("strings", out JsonElement strings))
                {
                    foreach (JsonProperty p in strings.EnumerateObject())
                    {
                        values[p.Name] = p.Value.GetString();
                    }
                }
            }
        }

        internal static void SaveIfChanged()
        {
            if (changed)
            {
                Save();
            }
        }

        /// <summary>Forgets the values without writing them (engine shutdown).</summary>
        internal static void Unload()
        {
            values = null;
            changed = false;
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    Load();
                }
                return values;
            }
        }

        private static string FilePath
        {
            get
            { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            changed = true;
        }

        private static SortedDictionary<string, T> Typed<T>()
        {
            var typed = new SortedDictionary<string, T>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                if (pair.Value is T value)
                {
                    typed[pair.Key] = value;
                }
            }
            return typed;
        }
    }
}
