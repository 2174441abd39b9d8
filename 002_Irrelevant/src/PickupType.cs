/// <summary>
/// Kind of a Pickup, set by each Pickup subclass.
/// </summary>
public enum PickupType { Weapon }
