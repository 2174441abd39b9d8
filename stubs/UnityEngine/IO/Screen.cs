// Stand-in for the Unity engine (UnityEngine): the screen, a fixed size (1024x768 unless the host sets it).
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        /// <summary>Seconds before the screen dims; Unity's SleepTimeout.SystemSetting (-2) by default, 0 = never (as the game sets it).</summary>
        public static float sleepTimeout { get; set; } = -2f;

        internal static void Reset()
        {
            width = 1024;
            height = 768;
            orientation = ScreenOrientation.LandscapeLeft;
            sleepTimeout = -2f;
        }
    }
}
