// Stand-in for the Unity engine (UnityEngine): the frame clock, advanced by the Host.
namespace UnityEngine
{
    public static class Time
    {
        static float s_timeScale = 1f;
        static float s_fixedDeltaTime = 0.02f;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static int frameCount { get; internal set; }
        internal static float levelLoadTime;

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime
        {
            get { return s_fixedDeltaTime; }
            set { s_fixedDeltaTime = value; }
        }

        /// <summary>
        /// Not in Unity's Time: zeroes the clocks and frame count and restores timeScale 1 and the
        /// 0.02 s fixed step.
        /// </summary>
        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = levelLoadTime = 0f;
            frameCount = 0;
            s_timeScale = 1f;
            s_fixedDeltaTime = 0.02f;
        }
    }
}
