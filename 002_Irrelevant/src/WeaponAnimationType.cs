using System;

// Token: 0x02000236 RID: 566
[Serializable]
public enum WeaponAnimationType
{
	// Token: 0x04000A7F RID: 2687
	Full,
	// Token: 0x04000A80 RID: 2688
	MixingTransform
}
