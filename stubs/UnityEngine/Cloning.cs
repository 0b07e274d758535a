// Part of the engine stand-in (the engine is not here): Object.Instantiate. A GameObject is cloned
// with its whole hierarchy (names, active state, tags, placeholder marks, components of the same
// types made with their constructors); then every serialized field is copied, [Serializable] classes,
// lists and arrays as new copies, and a reference to an object inside the cloned hierarchy points at
// its clone (references outside it are kept). The clone's root is named "...(Clone)"; it wakes
// (Awake, OnEnable) once it is placed, if active. Instantiating a component clones its GameObject and
// returns the clone's component; any other engine object is copied field by field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineStandIn
{
    internal static class Cloning
    {
        public static Object Instantiate(Object original, Transform parent)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                return CopyAsset(original);
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            Engine.BeginDefer();
            GameObject clone;
            try
            {
                clone = CloneNode(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                clone.name = source.name + "(Clone)";
                if (parent != null)
                {
                    Engine.Reparent(clone.transform, parent);
                }
                else
                {
                    Engine.AddRoot(clone);
                }
            }
            finally
            {
                Engine.EndDefer(null);
            }
            return map[original];
        }

        private static Object CopyAsset(Object original)
        {
            Object copy = original is Material material ? new Material(material) : (Object)SerializedFields.CreateInstance(original.GetType());
            CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static GameObject CloneNode(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name, false);
            clone.activeSelfValue = source.activeSelfValue;
            clone.tag = source.tag;
            clone.isPlaceholder = source.isPlaceholder;
            if (source.placeholderOwner is Component owner && map.TryGetValue(owner, out Object ownerClone))
            {
                // A placeholder in a prefab whose field was given other content goes when the clone wakes.
                clone.placeholderOwner = ownerClone;
                clone.placeholderField = source.placeholderField;
            }
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform || component.isDestroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.gameObjectValue = clone;
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneNode(child.gameObject, map);
                childClone.transform.parentValue = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in SerializedFields.Of(source.GetType()))
            {
                field.SetValue(target, CopyValue(field.GetValue(source), map));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object engineObject)
            {
                return map.TryGetValue(engineObject, out Object clone) ? clone : engineObject;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (SerializedFields.ListElementType(type) != null)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (SerializedFields.IsSerializableClass(type))
            {
                object copy = SerializedFields.CreateInstance(type);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        // Engine objects are keyed by identity: a destroyed one still maps to its clone.
        private sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public bool Equals(Object x, Object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(Object obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
