// Stand-in for the Unity engine's Time (not Unity's code): virtual time that advances 1/30 s a frame.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 30f;

        public static float timeScale { get; set; } = 1;
        public static float deltaTime => FrameSeconds * timeScale;
        public static float fixedDeltaTime { get; set; } = FrameSeconds;
        static double s_time, s_realtime;
        public static float time => (float)s_time;
        public static float realtimeSinceStartup => (float)s_realtime;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            s_time += (double)timeScale / 30;
            s_realtime += 1.0 / 30;
        }

        internal static void Reset()
        {
            frameCount = 0;
            s_time = s_realtime = 0;
            timeScale = 1;
            fixedDeltaTime = FrameSeconds;
        }
    }
}
