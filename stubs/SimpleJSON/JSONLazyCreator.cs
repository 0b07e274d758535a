// Stand-in for the SimpleJSON library (not available here): the node a missing key or index gives.
// It equals null and has an empty Value; assigning into it, or asking AsArray/AsObject, creates the
// object or array and puts it into its parent (an object under the key, an array at its end).
using System.Text.Json;

namespace SimpleJSON
{
    internal sealed class JSONLazyCreator : JSONNode
    {
        private readonly JSONNode parent;
        private readonly string key;
        private JSONNode created;

        // key is null when the parent is an array (the node is appended there).
        public JSONLazyCreator(JSONNode parent, string key)
        {
            this.parent = parent;
            this.key = key;
        }

        public override JSONNode this[string childKey]
        {
            get { return new JSONLazyCreator(this, childKey); }
            set { Create(new JSONClass())[childKey] = value; }
        }

        public override JSONArray AsArray
        {
            get { return Create(new JSONArray()) as JSONArray; }
        }

        public override JSONClass AsObject
        {
            get { return Create(new JSONClass()) as JSONClass; }
        }

        public override string ToString()
        {
            return string.Empty;
        }

        internal override string KindName
        {
            get { return "missing node"; }
        }

        internal override void WriteTo(Utf8JsonWriter writer)
        {
            if (created != null)
            {
                created.WriteTo(writer);
            }
            else
            {
                writer.WriteNullValue();
            }
        }

        // Puts node into the parent the first time; later calls give the node created then.
        private JSONNode Create(JSONNode node)
        {
            if (created != null)
            {
                return created;
            }

            created = node;
            JSONLazyCreator lazyParent = parent as JSONLazyCreator;
            if (lazyParent != null)
            {
                AttachTo(lazyParent.Create(new JSONClass()), node);
            }
            else
            {
                AttachTo(parent, node);
            }
            return created;
        }

        private void AttachTo(JSONNode container, JSONNode node)
        {
            JSONArray array = container as JSONArray;
            if (array != null)
            {
                array.Add(node);
            }
            else
            {
                container[key] = node;
            }
        }
    }
}
