using Pathfinding;

// Token: 0x02000009 RID: 9
public struct VoxelMesh
{
	// Token: 0x04000001 RID: 1
	public Int3[] verts;

	// Token: 0x04000002 RID: 2
	public int[] tris;
}
