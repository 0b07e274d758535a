// Stand-in for UnityEngine's Resources (the engine is not here). Load<T>(path) of a ScriptableObject
// type makes one with its field initializers and overwrites it from the data file
// Resources/<path>.json (JsonUtility rules), looked for beside the running program
// (AppContext.BaseDirectory) and then in src/Resources under the working directory; null when there is
// no such file or T is not a ScriptableObject. FindObjectsOfTypeAll lists the live components of a
// type, inactive ones included.
using System;
using System.Collections.Generic;
using System.IO;
using EngineStandIn;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        private static Object Load(string path, Type type)
        {
            if (!typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                return null;
            }
            string file = Find(path + ".json");
            if (file == null)
            {
                return null;
            }
            ScriptableObject asset = ScriptableObject.CreateInstance(type);
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            asset.name = Path.GetFileName(path);
            return asset;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Component> found = Engine.AllComponents(false).FindAll(type.IsInstanceOfType);
            Array typed = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                typed.SetValue(found[i], i);
            }
            return (Object[])typed;
        }

        private static string Find(string relativePath)
        {
            string[] candidates =
            {
                Path.Combine(AppContext.BaseDirectory, "Resources", relativePath),
                Path.Combine(Directory.GetCurrentDirectory(), "src", "Resources", relativePath)
            };
            foreach (string candidate in candidates)
            {
                if (File.Exists(candidate))
                {
                    return candidate;
                }
            }
            return null;
        }
    }
}
