// Stand-in for UnityEngine.Time (Unity engine): simulated frame time driven by Engine.Step.
namespace UnityEngine
{
    public static class Time
    {
        private static float sDeltaTime;
        internal static bool sInFixedStep;

        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; internal set; }

        public static float deltaTime
        {
            get { return sInFixedStep ? fixedDeltaTime : sDeltaTime; }
        }

        internal static void BeginFrame(float aDeltaTime)
        {
            frameCount++;
            unscaledDeltaTime = aDeltaTime;
            unscaledTime += aDeltaTime;
            // realtimeSinceStartup advances only by the simulated step here, whereas Unity reads
            // the real clock, which keeps running between frames.
            realtimeSinceStartup += aDeltaTime;
            sDeltaTime = aDeltaTime * timeScale;
            time += sDeltaTime;
        }

        internal static void Reset()
        {
            sDeltaTime = 0f;
            sInFixedStep = false;
            time = 0f;
            unscaledTime = 0f;
            unscaledDeltaTime = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            fixedTime = 0f;
        }
    }
}
