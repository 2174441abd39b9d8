/// <summary>
/// Trigger behaviour of a Weapon: one shot per press, hold to fire, or a burst per press.
/// </summary>
public enum FireMode { SEMI_AUTO, FULL_AUTO, BURST }
