// Stand-in for the SimpleJSON library (not available here): a JSON object, keeping its keys in order.
// A missing key gives a node that creates the child when something is assigned into it.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>>
    {
        private readonly OrderedDictionary<string, JSONNode> children = new OrderedDictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode child;
                if (children.TryGetValue(key, out child))
                {
                    return child;
                }
                return new JSONLazyCreator(this, key);
            }
            set
            {
                children[key] = value ?? new JSONData(null);
            }
        }

        internal override string KindName
        {
            get { return "object"; }
        }

        internal override void WriteTo(Utf8JsonWriter writer)
        {
            writer.WriteStartObject();
            foreach (KeyValuePair<string, JSONNode> child in children)
            {
                writer.WritePropertyName(child.Key);
                child.Value.WriteTo(writer);
            }
            writer.WriteEndObject();
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            return children.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
