// Stand-in for the Unity engine (UnityEngine): a layout option such as GUILayout.Width(256).
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal readonly string m_kind;
        internal readonly float m_value;

        internal GUILayoutOption(string kind, float value)
        {
            m_kind = kind;
            m_value = value;
        }
    }
}
