// Stand-in for the Unity engine (UnityEngine): immediate-mode drawing; nothing is drawn.
namespace UnityEngine
{
    public static class GL
    {
        public const int LINES = 1;

        public static void Begin(int mode) { }

        public static void End() { }
    }
}
