// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI. Nothing is drawn; a Button
// is true when a click or touch of this frame lands in its rect, and what was drawn is recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static GUISkin s_skin, s_defaultSkin;
        static List<Vector2> s_presses = new List<Vector2>();      // this pass's unused presses, GUI coordinates
        static int s_sliderIndex;
        static Dictionary<int, float> s_sliderNow = new Dictionary<int, float>();
        internal static Dictionary<int, float> s_sliderNext = new Dictionary<int, float>();
        internal static readonly List<string> s_drawn = new List<string>();

        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static bool enabled { get; set; } = true;

        /// <summary>The skin in use; setting null goes back to the default skin, as in Unity.</summary>
        public static GUISkin skin
        {
            get
            {
                if (s_skin != null) return s_skin;
                if (s_defaultSkin == null) s_defaultSkin = new GUISkin { name = "GameSkin" };
                return s_defaultSkin;
            }
            set { s_skin = value; }
        }

        /// <summary>True when mouse button 0 went down, or a touch began, this frame at a point inside
        /// position (GUI coordinates: y down from the top, through the inverse of GUI.matrix). Each
        /// press is taken by the first button that contains it in the pass.</summary>
        public static bool Button(Rect position, string text)
        {
            s_drawn.Add("Button: " + text);
            return enabled && TakePress(position);
        }

        public static void DrawTexture(Rect position, Texture image) { s_drawn.Add("Texture: " + NameOf(image)); }
        public static void Label(Rect position, Texture image) { s_drawn.Add("Texture: " + NameOf(image)); }
        public static void Label(Rect position, string text) { s_drawn.Add("Label: " + text); }

        static string NameOf(Texture image) { return image == null ? "null" : image.name; }

        static bool TakePress(Rect position)
        {
            Matrix4x4 inverse = matrix.inverse;
            for (int i = 0; i < s_presses.Count; i++)
            {
                Vector3 p = inverse.MultiplyPoint3x4(new Vector3(s_presses[i].x, s_presses[i].y, 0f));
                if (!position.Contains(new Vector2(p.x, p.y))) continue;
                s_presses.RemoveAt(i);
                return true;
            }
            return false;
        }

        /// <summary>The index-th slider of the pass: the host's drag value for it (clamped to the
        /// slider's range), else value unchanged.</summary>
        internal static float Slider(float value, float leftValue, float rightValue)
        {
            float dragged;
            if (!s_sliderNow.TryGetValue(s_sliderIndex++, out dragged)) return value;
            return Mathf.Clamp(dragged, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
        }

        /// <summary>Once per frame before the OnGUI calls: a Repaint event, this frame's presses, and
        /// the slider drags the host set since the last pass.</summary>
        internal static void BeginPass()
        {
            Event.current = new Event(EventType.Repaint);
            s_presses = new List<Vector2>();
            foreach (Vector2 p in Input.PressesThisFrame()) s_presses.Add(new Vector2(p.x, Screen.height - p.y));
            s_sliderIndex = 0;
            s_sliderNow = s_sliderNext;
            s_sliderNext = new Dictionary<int, float>();
            s_drawn.Clear();
        }

        /// <summary>Before each script's OnGUI: default colour, matrix, enabled and skin.</summary>
        internal static void BeginCall()
        {
            color = Color.white;
            matrix = Matrix4x4.identity;
            enabled = true;
            s_skin = null;
        }

        internal static void Reset()
        {
            BeginCall();
            Event.current = null;
            s_presses.Clear();
            s_sliderIndex = 0;
            s_sliderNow.Clear();
            s_sliderNext.Clear();
            s_drawn.Clear();
        }
    }
}
