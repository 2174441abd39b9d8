// Token: 0x020003E9 RID: 1001
public enum TriggerState
{
	// Token: 0x04001BD2 RID: 7122
	ACTIVE,
	// Token: 0x04001BD3 RID: 7123
	INACTIVE
}
