// Stand-in for UnityEngine's ScriptableObject (the engine is not here): a data asset; CreateInstance
// makes one with its field initializers (Resources.Load then fills it from a data file).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = type.Name;
            return instance;
        }
    }
}
