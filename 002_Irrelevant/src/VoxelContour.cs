// Token: 0x02000011 RID: 17
public struct VoxelContour
{
	// Token: 0x04000009 RID: 9
	public int nverts;

	// Token: 0x0400000A RID: 10
	public int[] verts;

	// Token: 0x0400000B RID: 11
	public int[] rverts;

	// Token: 0x0400000C RID: 12
	public int reg;

	// Token: 0x0400000D RID: 13
	public int area;
}
