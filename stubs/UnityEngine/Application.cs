// Stand-in for UnityEngine's Application (the engine is not here): an Android build, version "1.0";
// persistentDataPath from the environment variable PERSISTENT_DATA_PATH (default "save/" in the
// working directory, created on use); OpenURL prints "[url] URL"; Quit ends the frame loop after
// OnApplicationQuit.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "save" : path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string version
        {
            get
            { return "1.0"; }
        }

        public static string identifier
        {
            get
            { return "com.example.idleskies"; }
        }

        public static RuntimePlatform platform
        {
            get
            { return RuntimePlatform.Android; }
        }

        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("[url] " + url);
        }

        public static void Quit()
        {
            EngineStandIn.Engine.Quit();
        }
    }
}
