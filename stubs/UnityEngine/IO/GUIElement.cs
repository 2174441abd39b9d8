// Stand-in for the Unity engine (UnityEngine): the base of the screen-space GUITexture and GUIText.
namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
        /// <summary>Whether the screen point (pixels, y up from the bottom, as Touch.position and
        /// Input.mousePosition) lies inside the element's screen rect.</summary>
        public bool HitTest(Vector3 screenPosition)
        {
            return GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
        }

        /// <summary>The element's rect on screen, in pixels with y up from the bottom.</summary>
        public Rect GetScreenRect() { return ScreenRect(Screen.width, Screen.height); }

        internal virtual Rect ScreenRect(float screenWidth, float screenHeight) { return new Rect(0f, 0f, 0f, 0f); }

        // The element's viewport anchor (transform position x,y in 0..1) in pixels.
        internal Vector2 Anchor(float screenWidth, float screenHeight)
        {
            Vector3 p = transform.position;
            return new Vector2(p.x * screenWidth, p.y * screenHeight);
        }
    }
}
