// Stand-in for the Unity engine (UnityEngine): a physic material (a plain named object here; no
// friction or bounce is simulated).
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public PhysicMaterial() { }

        public PhysicMaterial(string name) { this.name = name; }
    }
}
