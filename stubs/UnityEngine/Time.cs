// Stand-in for UnityEngine.Time: deterministic frame time (1/60 s a frame) driven by Engine.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledTimeD, fixedTimeD, realtimeD, levelLoadTimeD;
        internal static bool inFixedStep;
        static float scale = 1f;
        static float fixedStep = 0.02f;

        public static float deltaTime { get { return inFixedStep ? fixedStep : Engine.FrameTime * scale; } }
        public static float fixedDeltaTime { get { return fixedStep; } set { fixedStep = value > 0.0001f ? value : 0.0001f; } }
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            timeD += Engine.FrameTime * (double)scale;
            unscaledTimeD += Engine.FrameTime;
            // realtimeD advances by the fixed frame time, so it always matches unscaled time here,
            // whereas Unity's realtimeSinceStartup reads the wall clock.
            realtimeD += Engine.FrameTime;
        }

        internal static void SceneLoaded() { levelLoadTimeD = timeD; }

        internal static void Reset()
        {
            timeD = unscaledTimeD = fixedTimeD = realtimeD = levelLoadTimeD = 0;
            inFixedStep = false;
            scale = 1f;
            fixedStep = 0.02f;
            frameCount = 0;
        }
    }
}
