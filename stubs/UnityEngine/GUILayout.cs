// Stand-in for UnityEngine's immediate-mode GUILayout (the engine is not here): nothing is drawn. A
// Button records its label as shown this frame and returns true once, in the OnGUI pass of the frame
// after the host asked to click that label (EngineStandIn.Engine.ClickGui).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUILayout
    {
        internal static readonly List<string> requested = new List<string>();
        internal static readonly List<string> clicks = new List<string>();
        internal static readonly List<string> shown = new List<string>();

        public static bool Button(string text)
        {
            shown.Add(text);
            return clicks.Remove(text);
        }

        internal static void NextFrame()
        {
            clicks.Clear();
            clicks.AddRange(requested);
            requested.Clear();
            shown.Clear();
        }

        internal static void Reset()
        {
            requested.Clear();
            clicks.Clear();
            shown.Clear();
        }
    }
}
