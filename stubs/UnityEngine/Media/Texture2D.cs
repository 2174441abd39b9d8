// Stand-in for the Unity engine (UnityEngine): a 2D texture with readable/writable pixels
// (a blank placeholder when the art is missing).
namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        PVRTC_RGB2 = 30,
        PVRTC_RGBA2 = 31,
        PVRTC_RGB4 = 32,
        PVRTC_RGBA4 = 33,
    }

    /// <summary>Pixels start clear (0,0,0,0); coordinates outside the texture wrap (Unity's default Repeat).</summary>
    public sealed class Texture2D : Texture
    {
        Color[] m_pixels;
        internal TextureFormat m_format;
        internal bool m_mipmap;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            m_format = format;
            m_mipmap = mipmap;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (width <= 0 || height <= 0) return;
            if (m_pixels == null) m_pixels = new Color[width * height];
            m_pixels[Index(x, y)] = color;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_pixels == null || width <= 0 || height <= 0) return new Color(0f, 0f, 0f, 0f);
            return m_pixels[Index(x, y)];
        }

        /// <summary>Uploads to the GPU in Unity; nothing to do here.</summary>
        public void Apply() { }

        int Index(int x, int y)
        {
            x %= width; if (x < 0) x += width;
            y %= height; if (y < 0) y += height;
            return y * width + x;
        }

        internal override void AfterClone()
        {
            if (m_pixels != null) m_pixels = (Color[])m_pixels.Clone();
        }
    }
}
