/*
 * Exposes a navmesh's Int3 vertex array and BBTree, both settable.
 */
namespace Pathfinding
{
	public interface INavmesh {
		Int3[] vertices { get; set; }
		BBTree bbTree {get;set;}
	}
}
