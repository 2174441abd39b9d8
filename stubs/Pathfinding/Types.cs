// Stand-in for the pathfinding library, written for this project: the types its interfaces and
// VoxelMesh name. Nothing in the game constructs, calls or implements them, so they are empty.
namespace Pathfinding
{
	public struct Int3 {}
	public class BBTree {}
	public class Node {}
	public class NavGraph {}
	public class AstarSerializer {}
	public class Path {}
	public class GraphUpdateObject {}
	public struct GraphHitInfo {}
}
