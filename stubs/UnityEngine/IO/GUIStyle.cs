// Stand-in for the Unity engine (UnityEngine): a GUI style (look only; nothing is drawn).
namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyle() { name = ""; }

        public GUIStyle(GUIStyle other) { name = other == null ? "" : other.name; }

        internal GUIStyle(string name) { this.name = name; }

        public string name { get; set; }
    }
}
