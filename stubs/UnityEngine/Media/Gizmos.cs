// Stand-in for the Unity engine (UnityEngine): editor gizmos; nothing is drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawCube(Vector3 center, Vector3 size) { }

        public static void DrawSphere(Vector3 center, float radius) { }

        internal static void Reset() { color = Color.white; }
    }
}
