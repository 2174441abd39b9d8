// Stand-in for the Unity engine (UnityEngine): a set of GUI styles.
namespace UnityEngine
{
    public class GUISkin : ScriptableObject
    {
        GUIStyle m_window = new GUIStyle("window");

        public GUIStyle window
        {
            get { return m_window; }
            set { m_window = value ?? new GUIStyle("window"); }
        }
    }
}
