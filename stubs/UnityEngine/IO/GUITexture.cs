// Stand-in for the Unity engine (UnityEngine): a flat texture on screen, placed by its transform and pixelInset.
namespace UnityEngine
{
    public class GUITexture : GUIElement
    {
        public GUITexture() { color = new Color(0.5f, 0.5f, 0.5f, 0.5f); }

        /// <summary>The tint; Unity's default is grey 0.5 with alpha 0.5 (the texture shown as is).</summary>
        public Color color { get; set; }
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }

        /// <summary>Unity's rule: a rect of localScale x/y times the screen size, centred on the viewport
        /// point transform.position x/y; then pixelInset moves its corner by (x, y) and grows it by
        /// (width, height). With the usual zero scale that is the inset placed at the viewport point.</summary>
        internal override Rect ScreenRect(float w, float h)
        {
            Vector2 anchor = Anchor(w, h);
            Vector3 scale = transform.localScale;
            float sw = scale.x * w, sh = scale.y * h;
            Rect inset = pixelInset;
            return new Rect(anchor.x - sw / 2f + inset.x, anchor.y - sh / 2f + inset.y, sw + inset.width, sh + inset.height);
        }
    }
}
