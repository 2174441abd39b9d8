// Stand-in for the Unity engine (UnityEngine): the base of data assets that live outside scenes (GUISkin).
namespace UnityEngine
{
    public class ScriptableObject : Object { }
}
