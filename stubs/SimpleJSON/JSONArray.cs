// Stand-in for the SimpleJSON library (not available here): a JSON array. Assigning through a string key
// or past the end appends the value.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        private readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= items.Count)
                {
                    return new JSONLazyCreator(this, null);
                }
                return items[index];
            }
            set
            {
                if (index < 0 || index >= items.Count)
                {
                    Add(value);
                }
                else
                {
                    items[index] = value ?? new JSONData(null);
                }
            }
        }

        public override JSONNode this[string key]
        {
            get { return new JSONLazyCreator(this, null); }
            set { Add(value); }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public void Add(JSONNode item)
        {
            items.Add(item ?? new JSONData(null));
        }

        internal override string KindName
        {
            get { return "array"; }
        }

        /// <summary>
        /// Writes the items through System.Text.Json's Utf8JsonWriter, whereas the SimpleJSON
        /// library builds its JSON text itself, with its own escaping.
        /// </summary>
        internal override void WriteTo(Utf8JsonWriter writer)
        {
            writer.WriteStartArray();
            foreach (JSONNode item in items)
            {
                item.WriteTo(writer);
            }
            writer.WriteEndArray();
        }

        public IEnumerator<JSONNode> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
