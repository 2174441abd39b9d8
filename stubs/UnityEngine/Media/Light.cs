// Stand-in for the Unity engine (UnityEngine): a light, reduced to its render mode (nothing is lit).
namespace UnityEngine
{
    public enum LightRenderMode
    {
        Auto = 0,
        ForcePixel = 1,
        ForceVertex = 2,
    }

    public sealed class Light : Behaviour
    {
        public LightRenderMode renderMode { get; set; }
    }
}
