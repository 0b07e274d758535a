// Stand-in for the Facebook SDK example scenes (not available here): the example log, printing each
// line it is given.
using System;

namespace Facebook.Unity.Example
{
    public static class LogView
    {
        public static void AddLog(string log)
        {
            Console.Out.WriteLine("[facebook] log " + log);
        }
    }
}
