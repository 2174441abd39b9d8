/// <summary>
/// Whether a picked-up weapon becomes the active one: never, always, or when its slot's
/// priority is at least the active slot's.
/// </summary>
public enum AutoChangeOnPickupType { None, All, Priority }
