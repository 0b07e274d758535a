// Stand-in for the Firebase Analytics SDK (not available here): one named event parameter.
using System.Globalization;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public Parameter(string name, long value)
        {
            Name = name;
            Value = value.ToString(CultureInfo.InvariantCulture);
        }

        public Parameter(string name, double value)
        {
            Name = name;
            Value = value.ToString(CultureInfo.InvariantCulture);
        }

        internal string Name { get; }

        internal string Value { get; }
    }
}
