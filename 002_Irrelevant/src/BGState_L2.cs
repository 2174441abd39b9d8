/// <summary>
/// Level 2 music states.
/// </summary>
public enum BGState_L2 { None, Driving, Chasing };
