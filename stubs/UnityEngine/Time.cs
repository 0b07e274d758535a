// Stand-in for UnityEngine's Time (the engine is not here): frame times from the real clock,
// advanced by EngineStandIn.Engine once a frame. deltaTime is scaled by timeScale and capped at
// maximumDeltaTime (1/3 s) as the engine does; unscaledDeltaTime is the real time between frames.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        private const float maximumDeltaTime = 1f / 3f;

        internal static void Reset()
        {
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            time = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }

        internal static void Advance(float realSeconds)
        {
            frameCount++;
            unscaledDeltaTime = realSeconds;
            deltaTime = System.Math.Min(realSeconds, maximumDeltaTime) * timeScale;
            time += deltaTime;
        }
    }
}
