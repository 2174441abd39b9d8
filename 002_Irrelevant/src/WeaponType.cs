using System;

// Token: 0x0200023B RID: 571
[Serializable]
public enum WeaponType
{
	// Token: 0x04000AB3 RID: 2739
	PRIMARY,
	// Token: 0x04000AB4 RID: 2740
	SECONDARY,
	// Token: 0x04000AB5 RID: 2741
	THROWABLE
}
