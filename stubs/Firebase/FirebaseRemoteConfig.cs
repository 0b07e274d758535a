// Stand-in for the Firebase Remote Config SDK (not available here): a fetch reads remote-config.json
// (a flat JSON object of key -> string/number/bool) from Application.persistentDataPath; activating
// makes the fetched values the ones GetValue gives. With no file nothing is fetched, activating
// fails and every value is empty, so the game keeps its defaults.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public static class FirebaseRemoteConfig
    {
        private const string FileName = "remote-config.json";

        private static Dictionary<string, string> fetchedValues;
        private static Dictionary<string, string> activeValues = new Dictionary<string, string>();

        // The file is read at once; a file that is not a JSON object makes the task faulted.
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            string path = Path.Combine(Application.persistentDataPath, FileName);
            if (!File.Exists(path))
            {
                fetchedValues = null;
                Console.Out.WriteLine("[remote-config] fetch: no " + path + ", nothing fetched");
                return Task.CompletedTask;
            }

            try
            {
                fetchedValues = ReadValues(File.ReadAllText(path));
            }
            catch (Exception exception)
            {
                fetchedValues = null;
                Console.Out.WriteLine("[remote-config] fetch failed: " + exception.Message);
                return Task.FromException(exception);
            }

            Console.Out.WriteLine("[remote-config] fetched " + fetchedValues.Count + " value(s) from " + path);
            return Task.CompletedTask;
        }

        public static bool ActivateFetched()
        {
            if (fetchedValues == null)
            {
                Console.Out.WriteLine("[remote-config] activate: nothing fetched");
                return false;
            }

            activeValues = fetchedValues;
            fetchedValues = null;
            Console.Out.WriteLine("[remote-config] activated " + activeValues.Count + " value(s)");
            return true;
        }

        public static ConfigValue GetValue(string key)
        {
            string value;
            if (key == null || !activeValues.TryGetValue(key, out value))
            {
                value = string.Empty;
            }
            return new ConfigValue(value);
        }

        private static Dictionary<string, string> ReadValues(string text)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            using (JsonDocument document = JsonDocument.Parse(text))
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new InvalidDataException(FileName + " must hold a JSON object");
                }

                foreach (JsonProperty property in document.RootElement.EnumerateObject())
                {
                    switch (property.Value.ValueKind)
                    {
                        case JsonValueKind.String:
                            values[property.Name] = property.Value.GetString();
                            break;
                        case JsonValueKind.Null:
                            values[property.Name] = string.Empty;
                            break;
                        default:
                            values[property.Name] = property.Value.GetRawText();
                            break;
                    }
                }
            }
            return values;
        }
    }
}
