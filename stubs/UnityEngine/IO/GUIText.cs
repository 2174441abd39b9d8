// Stand-in for the Unity engine (UnityEngine): a text on screen, placed by its transform and pixelOffset.
namespace UnityEngine
{
    public class GUIText : GUIElement
    {
        // The stand-in has no fonts: the text is measured as 8 px per character, 16 px per line.
        const float CharWidth = 8f, LineHeight = 16f;

        string m_text = "";
        Material m_material;

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        /// <summary>The font material; a blank one is made on first use.</summary>
        public Material material
        {
            get
            {
                if (m_material == null) m_material = new Material { name = "Font Material" };
                return m_material;
            }
            set { m_material = value; }
        }

        public Vector2 pixelOffset { get; set; }

        /// <summary>The text's box anchored by its upper-left corner at the viewport point
        /// transform.position x/y plus pixelOffset (Unity's default anchor), sized by the estimate above.</summary>
        internal override Rect ScreenRect(float w, float h)
        {
            Vector2 corner = Anchor(w, h) + pixelOffset;
            string[] lines = m_text.Split('\n');
            int longest = 0;
            foreach (string line in lines) if (line.Length > longest) longest = line.Length;
            float height = lines.Length * LineHeight;
            return new Rect(corner.x, corner.y - height, longest * CharWidth, height);
        }
    }
}
