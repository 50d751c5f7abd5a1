// Stand-in for UnityEngine.Time: set by the frame loop in Engine.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        internal const float maximumDeltaTime = 0.3333333f;
        public static float realtimeSinceStartup => (float)Engine.s_Clock.Elapsed.TotalSeconds;
    }
}
