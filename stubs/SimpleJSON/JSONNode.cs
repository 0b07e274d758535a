// Stand-in for the SimpleJSON library (not available here): the base of a JSON tree that is parsed
// with System.Text.Json and written back as JSON text. Leaf values are kept and written as strings.
using System;
using System.Buffers;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    public abstract class JSONNode
    {
        private static readonly JsonWriterOptions WriterOptions = new JsonWriterOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        // Child by key. Only objects (and missing nodes, which create an object) have keyed children.
        public virtual JSONNode this[string key]
        {
            get { return null; }
            set { throw new InvalidOperationException("A JSON " + KindName + " has no keyed children"); }
        }

        // Child by position. Only arrays have positioned children.
        public virtual JSONNode this[int index]
        {
            get { return null; }
            set { throw new InvalidOperationException("A JSON " + KindName + " has no positioned children"); }
        }

        // The text of a leaf; empty for objects, arrays and missing nodes.
        public virtual string Value
        {
            get { return string.Empty; }
        }

        public virtual JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        public virtual JSONClass AsObject
        {
            get { return this as JSONClass; }
        }

        internal abstract string KindName { get; }

        internal abstract void WriteTo(Utf8JsonWriter writer);

        // Null or empty text gives null; text that is not JSON throws a JsonException.
        public static JSONNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            using (JsonDocument document = JsonDocument.Parse(text))
            {
                return FromElement(document.RootElement);
            }
        }

        private static JSONNode FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass obj = new JSONClass();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        obj[property.Name] = FromElement(property.Value);
                    }
                    return obj;

                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array.Add(FromElement(item));
                    }
                    return array;

                case JsonValueKind.String:
                    return new JSONData(element.GetString());

                case JsonValueKind.Null:
                    return new JSONData(null);

                default:
                    // numbers, true and false keep their JSON text
                    return new JSONData(element.GetRawText());
            }
        }

        public override string ToString()
        {
            ArrayBufferWriter<byte> buffer = new ArrayBufferWriter<byte>();
            using (Utf8JsonWriter writer = new Utf8JsonWriter(buffer, WriterOptions))
            {
                WriteTo(writer);
            }
            return Encoding.UTF8.GetString(buffer.WrittenSpan);
        }

        public static implicit operator JSONNode(string value)
        {
            return new JSONData(value);
        }

        public static implicit operator string(JSONNode node)
        {
            return IsNullLike(node) ? null : node.Value;
        }

        // A missing node and a JSON null compare equal to null, as callers test for missing keys that way.
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (!IsNullLike(a))
            {
                return false;
            }
            return b is null || (b is JSONNode other && IsNullLike(other));
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNullLike(JSONNode node)
        {
            return node is null || node is JSONLazyCreator || (node is JSONData data && data.IsNull);
        }
    }
}
