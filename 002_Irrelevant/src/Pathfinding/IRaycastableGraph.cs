/*
 * Three Linecast overloads test a start-to-end segment; two add a hint node, one outputs
 * GraphHitInfo.
 */
namespace Pathfinding {
    public interface IRaycastableGraph {
		bool Linecast (UnityEngine.Vector3 start, UnityEngine.Vector3 end);

		bool Linecast (UnityEngine.Vector3 start, UnityEngine.Vector3 end, Node hint);

		bool Linecast (UnityEngine.Vector3 start, UnityEngine.Vector3 end, Node hint, out GraphHitInfo hit);
	}
}
