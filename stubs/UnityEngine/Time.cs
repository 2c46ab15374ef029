// Stand-in for the Unity engine's Time (not Unity's code): virtual time that advances 1/30 s a frame.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 30f;

        public static float deltaTime => FrameSeconds;
        public static float fixedDeltaTime => FrameSeconds;
        static double s_time;
        public static float time => (float)s_time;
        public static float realtimeSinceStartup => (float)s_time;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            s_time += 1.0 / 30;
        }

        internal static void Reset()
        {
            frameCount = 0;
            s_time = 0;
        }
    }
}
