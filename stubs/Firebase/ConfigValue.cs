// Stand-in for the Firebase Remote Config SDK (not available here): one remote value, as text
// (empty when the key has no value).
namespace Firebase.RemoteConfig
{
    public class ConfigValue
    {
        public ConfigValue(string stringValue)
        {
            StringValue = stringValue;
        }

        public string StringValue { get; }
    }
}
