// Stand-in for the Firebase Analytics SDK (not available here): prints each event with its parameters.
using System;
using System.Text;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string ParameterValue = "value";
        public const string ParameterCurrency = "currency";

        /// <summary>
        /// Names go unchecked here, whereas Firebase rejects events with invalid names.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            StringBuilder line = new StringBuilder("[analytics] firebase ").Append(name);
            if (parameters != null)
            {
                foreach (Parameter parameter in parameters)
                {
                    line.Append(' ').Append(parameter.Name).Append('=').Append(parameter.Value);
                }
            }
            Console.Out.WriteLine(line.ToString());
        }
    }
}
