using UnityEngine;

// Token: 0x020001B9 RID: 441
[ExecuteInEditMode]
public struct TerrainCell
{
	// Token: 0x040008F1 RID: 2289
	public float heightAtCell;

	// Token: 0x040008F2 RID: 2290
	public Vector2 position;

	// Token: 0x040008F3 RID: 2291
	public bool isAdded;
}
