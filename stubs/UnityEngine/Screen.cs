// Stand-in for UnityEngine's Screen (the engine is not here): a portrait phone screen of 1080x1920.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get
            { return 1080; }
        }

        public static int height
        {
            get
            { return 1920; }
        }
    }
}
