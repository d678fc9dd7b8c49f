// Stand-in for UnityEngine.Time: deterministic frame time (1/60 s a frame) driven by Engine.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledTimeD, fixedTimeD, realtimeD, levelLoadTimeD;
        internal static bool inFixedStep;
        static float scale = 1f;
        static float fixedStep = 0.02f;

        public static float time { get { return inFixedStep ? (float)fixedTimeD : (float)timeD; } }
        public static float unscaledTime { get { return (float)unscaledTimeD; } }
        public static float fixedTime { get { return (float)fixedTimeD; } }
        public static float realtimeSinceStartup { get { return (float)realtimeD; } }
        public static float timeSinceLevelLoad { get { return (float)(timeD - levelLoadTimeD); } }
        public static float deltaTime { get { return inFixedStep ? fixedStep : Engine.FrameTime * scale; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get { return fixedStep; } set { fixedStep = value > 0.0001f ? value : 0.0001f; } }
        public static float fixedUnscaledDeltaTime { get { return fixedStep; } }
        public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }
        public static int frameCount { get; private set; }

        internal static void BeginFrame() {
            frameCount++;
            timeD += Engine.FrameTime * (double)scale;
            unscaledTimeD += Engine.FrameTime;
            realtimeD += Engine.FrameTime;
        }

        internal static void SceneLoaded() { levelLoadTimeD = timeD; }

        internal static void Reset() {
            timeD = unscaledTimeD = fixedTimeD = realtimeD = levelLoadTimeD = 0;
            inFixedStep = false;
            scale = 1f;
            fixedStep = 0.02f;
            frameCount = 0;
        }
    }
}
