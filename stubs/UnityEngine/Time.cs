// Stand-in for UnityEngine's Time (Unity can't run here): a fixed 1/30 s step a frame, so runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 1f / 30f;
        internal static double scaledTime;   // scaled time, kept in double so waits don't drift
        static float scale = 1f;

        public static float timeScale { get { return scale; } set { scale = value; } }
        public static float deltaTime { get { return Step * scale; } }
        public static float unscaledDeltaTime { get { return Step; } }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)(frameCount / 30.0); } }

        internal static void Advance()
        {
            frameCount++;
            scaledTime += deltaTime;
        }

        internal static void Reset()
        {
            frameCount = 0;
            scaledTime = 0;
            scale = 1f;
        }
    }
}
