// Stand-in for Unity's Time: simulated at a fixed step of 1/60 s per EngineLoop.Frame(); nothing sleeps.
namespace UnityEngine
{
    public static class Time
    {
        const double Step = 1.0 / 60.0;
        internal static double timeD, unscaledD;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return (float)(Step * timeScale); } }
        public static float unscaledDeltaTime { get { return (float)Step; } }
        /// <summary>
        /// This stub fixes it at 1/60 s and gives no setter, unlike Unity's settable
        /// fixedDeltaTime, which defaults to 0.02 s.
        /// </summary>
        public static float fixedDeltaTime { get { return (float)Step; } }
        public static float time { get { return (float)timeD; } }
        public static float realtimeSinceStartup { get { return (float)unscaledD; } }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            timeD += Step * timeScale;
            unscaledD += Step;
        }
    }
}
