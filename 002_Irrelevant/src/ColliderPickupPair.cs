using UnityEngine;

/// <summary>
/// The pickup the player last entered, with the trigger collider it came through.
/// </summary>
public struct ColliderPickupPair
{
	public Collider collider;
	public Pickup pickup;
}
