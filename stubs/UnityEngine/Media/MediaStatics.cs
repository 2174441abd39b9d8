// Stand-in for the Unity engine (UnityEngine): resets the static state of the media part
// (Resources registry, quality and render settings, gizmo color), for Host.Reset.
namespace UnityEngine
{
    internal static class MediaStatics
    {
        internal static void Reset()
        {
            Resources.Reset();
            QualitySettings.Reset();
            RenderSettings.Reset();
            Gizmos.Reset();
        }
    }
}
