// Stand-in for the Unity engine (UnityEngine): time, advanced by the player loop.
namespace UnityEngine
{
    public static partial class Time
    {
        private static double s_Time;
        private static double s_UnscaledTime;
        private static double s_FixedTime;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static bool s_InFixedStep;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        public static float time => (float)timeAsDouble;
        public static double timeAsDouble => s_InFixedStep ? s_FixedTime : s_Time;
        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledTime => (float)s_UnscaledTime;
        public static double unscaledTimeAsDouble => s_UnscaledTime;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;

        internal static void Reset()
        {
            s_Time = s_UnscaledTime = s_FixedTime = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_InFixedStep = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }

        internal static void BeginFrame(float unscaledDelta)
        {
            frameCount++;
            s_UnscaledDeltaTime = unscaledDelta;
            s_UnscaledTime += unscaledDelta;
            // No cap is applied, unlike Unity, which limits deltaTime to Time.maximumDeltaTime
            // after a long frame.
            s_DeltaTime = unscaledDelta * timeScale;
            s_Time += s_DeltaTime;
        }

        internal static bool NextFixedStepDue() => s_FixedTime + fixedDeltaTime <= s_Time + 1e-9;

        internal static void BeginFixedStep()
        {
            s_FixedTime += fixedDeltaTime;
            s_InFixedStep = true;
        }

        internal static void EndFixedStep() => s_InFixedStep = false;
    }
}
