// Stand-in for the Unity engine (UnityEngine): the base of textures, reduced to a size.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }
}
