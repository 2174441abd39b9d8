// Stand-in for the Unity engine (UnityEngine): the device's description, fixed to a modest
// tablet of the game's time.
namespace UnityEngine
{
    /// <summary>
    /// Every property returns a fixed value, unlike Unity, which reports the device the game is
    /// running on.
    /// </summary>
    public static class SystemInfo
    {
        public static string operatingSystem { get { return "iPhone OS 6.1"; } }
        public static int processorCount { get { return 2; } }
        public static string processorType { get { return "ARMv7 VFPv3 NEON"; } }
        public static int systemMemorySize { get { return 512; } }
        public static string deviceModel { get { return "iPad2,1"; } }
        public static string deviceName { get { return "iPad"; } }
        public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef01234567"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static string graphicsDeviceName { get { return "PowerVR SGX 543"; } }
        public static int graphicsMemorySize { get { return 256; } }
        public static int graphicsPixelFillrate { get { return 2000; } }
    }
}
