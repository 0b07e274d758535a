/*
 * Classifies T as primitive (CLR primitives and string), as PlayerDataSerializable or one of its
 * subclasses, or as JSONArray, and converts values with Convert.ChangeType. Any other type,
 * decimal included because it is not IsPrimitive, is logged and throws, so callers only ever
 * receive these three results.
 */
using System;
using SimpleJSON;

public class PlayerDataUtilities
{
    public static TypeClass GetTypeClass<T>()
    {
        if (typeof(T).IsPrimitive || typeof(T) == typeof(string))
        {
            return TypeClass.Primitive;
        }

        if (typeof(T).IsSubclassOf(typeof(PlayerDataSerializable)) || typeof(T) == typeof(PlayerDataSerializable))
        {
            return TypeClass.PlayerDataSerializable;
        }

        if (typeof(T) == typeof(JSONArray))
        {
            return TypeClass.JSONArray;
        }

        UnityEngine.Debug.LogError("Only primitives and PlayerDataSerializable subclasses supported!, T was " + typeof(T));
        throw new Exception("Only primitives and PlayerDataSerializable subclasses supported!, T was " + typeof(T));
    }

    public static T ChangeType<T>(object obj)
    {
        return (T)Convert.ChangeType(obj, typeof(T));
    }
}
