// Stand-in for the Unity engine (UnityEngine): the scene's render settings, kept as settings.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }

        internal static void Reset() { fog = false; }
    }
}
