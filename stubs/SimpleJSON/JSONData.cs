// Stand-in for the SimpleJSON library (not available here): a leaf value. Strings, numbers and booleans
// keep their text and are written as JSON strings; a JSON null is written as null.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        private readonly string value;

        public JSONData(string value)
        {
            this.value = value;
        }

        public override string Value
        {
            get { return value; }
        }

        internal bool IsNull
        {
            get { return value == null; }
        }

        internal override string KindName
        {
            get { return "value"; }
        }

        internal override void WriteTo(Utf8JsonWriter writer)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else
            {
                writer.WriteStringValue(value);
            }
        }
    }
}
