// Stand-in for the Unity engine (UnityEngine): the renderer of a mesh (state only, see Renderer).
namespace UnityEngine
{
    public class MeshRenderer : Renderer { }
}
