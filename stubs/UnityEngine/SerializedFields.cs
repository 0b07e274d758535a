// Part of the engine stand-in (the engine is not here): which fields the engine serializes, and the
// filling of a new component's serialized fields as a scene would hold them.
//
// A serialized field is an instance field, not readonly, not [NonSerialized], public or marked
// [SerializeField], of a serializable type: a primitive, string, enum, engine object, a
// [Serializable] class or struct of the game or of the engine (not one of .NET's own, so a Dictionary
// or a delegate is not), or a List<T> / T[] of one of these. Fields of base classes come first,
// private ones included.
//
// Filling (AddComponent, not Instantiate, which copies) touches the fields the game's types declare
// (the engine's own components start as they are made): a null List or array becomes empty, a null
// string "", a null [Serializable] class a new instance (filled the same way), an AnimationCurve a
// straight one from (0,0) to (1,1), a GameObject a placeholder child GameObject named after the field,
// a concrete Component type a placeholder child named after the field carrying a new component of that
// type (itself filled), a Transform that child's transform, and any other engine object (Material,
// Sprite, AudioClip, a ScriptableObject, ...) a blank one named after the field. A type already being
// filled further up is not filled again inside itself (the field stays null), so self-referencing
// types end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineStandIn
{
    internal static class SerializedFields
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 10;

        private static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        private static readonly HashSet<Type> filling = new HashSet<Type>();

        public static FieldInfo[] Of(Type type)
        {
            if (cache.TryGetValue(type, out FieldInfo[] fields))
            {
                return fields;
            }
            List<FieldInfo> found = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                List<FieldInfo> level = new List<FieldInfo>();
                foreach (FieldInfo field in t.GetFields(Flags))
                {
                    if (IsSerialized(field))
                    {
                        level.Add(field);
                    }
                }
                found.InsertRange(0, level);
            }
            fields = found.ToArray();
            cache[type] = fields;
            return fields;
        }

        public static bool IsSerializableClass(Type type)
        {
            return !type.IsPrimitive && !type.IsEnum && !type.IsAbstract && !type.IsInterface
                && type.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(type) && !typeof(Object).IsAssignableFrom(type)
                && !(type.Namespace == "System" || (type.Namespace ?? "").StartsWith("System.", StringComparison.Ordinal));
        }

        public static Type ListElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 ? type.GetElementType() : null;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        /// <summary>A new instance through its parameterless constructor, or uninitialized if it has none.</summary>
        public static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>A blank engine object of that type (Material, Sprite, AudioClip, ScriptableObject...), named.</summary>
        public static Object CreateBlankAsset(Type type, string name)
        {
            if (type.IsAbstract)
            {
                return null;
            }
            Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        public static void FillComponent(Component component)
        {
            Type type = component.GetType();
            bool added = filling.Add(type);
            try
            {
                Fill(component, component.gameObject, 0);
            }
            finally
            {
                if (added)
                {
                    filling.Remove(type);
                }
            }
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
            {
                return false;
            }
            Type element = ListElementType(field.FieldType);
            return element != null ? ListElementType(element) == null && IsSerializableType(element) : IsSerializableType(field.FieldType);
        }

        private static bool IsSerializableType(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || IsSerializableClass(type);
        }

        private static bool IsEngineType(Type type)
        {
            return type.Assembly == typeof(Object).Assembly;
        }

        private static void Fill(object target, GameObject host, int depth)
        {
            if (depth > MaxDepth)
            {
                return;
            }
            foreach (FieldInfo field in Of(target.GetType()))
            {
                if (IsEngineType(field.DeclaringType))
                {
                    continue;
                }
                object value = field.GetValue(target);
                if (value == null)
                {
                    object blank = Blank(field, target, host, depth);
                    if (blank != null)
                    {
                        field.SetValue(target, blank);
                    }
                }
                else if (!field.FieldType.IsValueType && IsSerializableClass(field.FieldType) && filling.Add(field.FieldType))
                {
                    try
                    {
                        Fill(value, host, depth + 1);
                    }
                    finally
                    {
                        filling.Remove(field.FieldType);
                    }
                }
            }
        }

        private static object Blank(FieldInfo field, object owner, GameObject host, int depth)
        {
            Type type = field.FieldType;
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (ListElementType(type) != null)
            {
                return Activator.CreateInstance(type);
            }
            if (type == typeof(AnimationCurve))
            {
                return AnimationCurve.Linear(0f, 0f, 1f, 1f);
            }
            if (type == typeof(GameObject))
            {
                return host == null ? null : Placeholder(field, owner, host);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (host == null || type.IsAbstract || filling.Contains(type))
                {
                    return null;
                }
                GameObject child = Placeholder(field, owner, host);
                if (typeof(Transform).IsAssignableFrom(type))
                {
                    return child.transform;
                }
                return Engine.AddComponent(child, type, true);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return CreateBlankAsset(type, field.Name);
            }
            if (IsSerializableClass(type) && !type.IsValueType && filling.Add(type))
            {
                try
                {
                    object instance = CreateInstance(type);
                    Fill(instance, host, depth + 1);
                    return instance;
                }
                finally
                {
                    filling.Remove(type);
                }
            }
            return null;
        }

        private static GameObject Placeholder(FieldInfo field, object owner, GameObject host)
        {
            GameObject child = new GameObject(field.Name, false);
            child.isPlaceholder = true;
            child.placeholderOwner = owner;
            child.placeholderField = field;
            Engine.Reparent(child.transform, host.transform);
            return child;
        }
    }
}
