using System;

// Token: 0x02000239 RID: 569
[Serializable]
public enum WeaponName
{
	// Token: 0x04000A96 RID: 2710
	Pistol,
	// Token: 0x04000A97 RID: 2711
	Taser,
	// Token: 0x04000A98 RID: 2712
	Grenade,
	// Token: 0x04000A99 RID: 2713
	SubmachineGun,
	// Token: 0x04000A9A RID: 2714
	Shotgun,
	// Token: 0x04000A9B RID: 2715
	Rifle,
	// Token: 0x04000A9C RID: 2716
	RocketLauncher,
	// Token: 0x04000A9D RID: 2717
	Turret
}
