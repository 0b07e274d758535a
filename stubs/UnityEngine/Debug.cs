// Stand-in for UnityEngine's Debug (the engine is not here): the log, printed to stderr, one tagged
// line a call ("[log]", "[warning]", "[error]", "[exception]"); a release build, as the Android build is.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild
        {
            get
            { return false; }
        }

        public static void Log(object message)
        {
            Write("[log] ", message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write("[log] ", string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write("[warning] ", message);
        }

        public static void LogError(object message)
        {
            Write("[error] ", message);
        }

        public static void LogException(Exception exception)
        {
            EngineStandIn.Messages.Report(exception);
        }

        private static void Write(string tag, object message)
        {
            Console.Error.WriteLine(tag + (message ?? "Null"));
        }
    }
}
