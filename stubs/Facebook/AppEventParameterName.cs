// Stand-in for the Facebook SDK (not available here): names of standard app event parameters.
namespace Facebook.Unity
{
    public static class AppEventParameterName
    {
        public const string Description = "description";
    }
}
