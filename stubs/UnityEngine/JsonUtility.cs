// Stand-in for UnityEngine's JsonUtility (the engine is not here), with the engine's rules: an
// object's keys are its serialized field names (see EngineStandIn.SerializedFields: public or
// [SerializeField], private fields of base classes too); numbers, strings and bools as JSON values;
// enums as integers (a member name as a string is read too); List<T> and arrays as JSON arrays;
// [Serializable] classes and structs (Color {"r","g","b","a"}, Vector2/Vector3 {"x","y"[,"z"]}) as
// objects, made without a constructor call when they have no parameterless one. A name read for an
// engine object (Sprite, Material, AudioClip, GameObject, ...) means a blank placeholder of that type
// with that name (the same object for the same type and name). Keys the object lacks are ignored;
// fields the JSON lacks keep their values. Dictionaries are not serialized.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using EngineStandIn;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly Dictionary<(Type, string), Object> namedPlaceholders = new Dictionary<(Type, string), Object>();

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            // Malformed text throws System.Text.Json's JsonException here, unlike Unity, which
            // throws an ArgumentException for a JSON parse error.
            using (JsonDocument document = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                ReadInto(objectToOverwrite, document.RootElement);
            }
        }

        internal static void ForgetPlaceholders()
        {
            namedPlaceholders.Clear();
        }

        private static void ReadInto(object target, JsonElement json)
        {
            if (json.ValueKind != JsonValueKind.Object)
            {
                throw new ArgumentException("JSON must represent an object type.");
            }
            foreach (FieldInfo field in SerializedFields.Of(target.GetType()))
            {
                if (json.TryGetProperty(field.Name, out JsonElement value))
                {
                    field.SetValue(target, Read(value, field.FieldType, field.GetValue(target)));
                }
            }
        }

        private static object Read(JsonElement json, Type type, object existing)
        {
            if (json.ValueKind == JsonValueKind.Null)
            {
                return type.IsValueType ? existing : null;
            }
            if (type == typeof(string))
            {
                return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
            }
            if (type == typeof(bool))
            {
                return json.ValueKind == JsonValueKind.True || (json.ValueKind == JsonValueKind.Number && json.GetDouble() != 0.0);
            }
            if (type.IsEnum)
            {
                if (json.ValueKind == JsonValueKind.String)
                {
                    return Enum.Parse(type, json.GetString(), true);
                }
                return Enum.ToObject(type, json.GetInt64());
            }
            if (type.IsPrimitive)
            {
                return ReadNumber(json, type);
            }
            Type element = SerializedFields.ListElementType(type);
            if (element != null)
            {
                return ReadList(json, type, element);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return ReadEngineObject(json, type, existing);
            }
            if (SerializedFields.IsSerializableClass(type) && json.ValueKind == JsonValueKind.Object)
            {
                object instance = existing ?? SerializedFields.CreateInstance(type);
                ReadInto(instance, json);
                return instance;
            }
            return existing;
        }

        private static object ReadNumber(JsonElement json, Type type)
        {
            string text = json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
            if (type == typeof(float) || type == typeof(double))
            {
                return Convert.ChangeType(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            }
            if (type == typeof(char))
            {
                return text.Length > 0 ? text[0] : '\0';
            }
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long integer))
            {
                return Convert.ChangeType(integer, type, CultureInfo.InvariantCulture);
            }
            if (ulong.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out ulong unsigned))
            {
                return Convert.ChangeType(unsigned, type, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(Math.Round(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture)), type, CultureInfo.InvariantCulture);
        }

        private static object ReadList(JsonElement json, Type type, Type element)
        {
            if (json.ValueKind != JsonValueKind.Array)
            {
                return null;
            }
            List<object> items = new List<object>();
            foreach (JsonElement item in json.EnumerateArray())
            {
                items.Add(Read(item, element, element.IsValueType ? Activator.CreateInstance(element) : null));
            }
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(items[i], i);
                }
                return array;
            }
            IList list = (IList)Activator.CreateInstance(type);
            foreach (object item in items)
            {
                list.Add(item);
            }
            return list;
        }

        private static object ReadEngineObject(JsonElement json, Type type, object existing)
        {
            if (json.ValueKind == JsonValueKind.Object && typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                object asset = existing ?? ScriptableObject.CreateInstance(type);
                ReadInto(asset, json);
                return asset;
            }
            if (json.ValueKind != JsonValueKind.String)
            {
                return existing;
            }
            string name = json.GetString();
            if (namedPlaceholders.TryGetValue((type, name), out Object known) && known != null)
            {
                return known;
            }
            Object placeholder;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, false) { isPlaceholder = true, isAsset = true };
                placeholder = type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            else
            {
                placeholder = SerializedFields.CreateBlankAsset(type, name);
            }
            namedPlaceholders[(type, name)] = placeholder;
            return placeholder;
        }
    }
}
