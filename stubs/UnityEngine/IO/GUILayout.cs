// Stand-in for the Unity engine (UnityEngine): the automatic-layout GUI. No layout is computed:
// areas and groups are no-ops, a label is recorded, a slider returns its value unless the host dragged it.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }

        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.s_drawn.Add("Label: " + text); }

        /// <summary>Returns value, or the value given by Host.SetSliderValue(index, v) for this slider
        /// (index = its call order in the OnGUI pass, from 0), clamped to [leftValue, rightValue].</summary>
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            return GUI.Slider(value, leftValue, rightValue);
        }
    }
}
