// Stand-in for the Facebook SDK example scenes (not available here): the example log, keeping its
// lines and printing each one.
using System;
using System.Collections.Generic;

namespace Facebook.Unity.Example
{
    public static class LogView
    {
        private static readonly List<string> lines = new List<string>();

        public static IReadOnlyList<string> Lines
        {
            get { return lines; }
        }

        public static void AddLog(string log)
        {
            lines.Add(log);
            Console.Out.WriteLine("[facebook] log " + log);
        }
    }
}
