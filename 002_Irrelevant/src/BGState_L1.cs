/// <summary>
/// Level 1 music states.
/// </summary>
public enum BGState_L1 { None, Shooting, NonShooting };
