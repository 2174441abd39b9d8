using UnityEngine;
using TELSALIA;

public class WeaponPickup : Pickup {

	
	public WeaponPickupData pickupData;
	public bool randomizeAmmo = false;
	// This is for enemies. The amount of ammo picked up is set to a random value found on this curve.
	public int maxAmmo = 30;			 // For convenience, the user is delivered a normalized value, which he can adjust according to the maximum ammo he wishes an enemy to obtain from a weapon.
	/// <summary>
	/// The default curve peaks at 1 in the middle and is 0 at both ends, so mid-range random values
	/// give the most ammo.
	/// </summary>
	public AnimationCurve randomAmmoCurve = new AnimationCurve(new Keyframe(0.0f,0.0f),new Keyframe(0.5f,1.0f),new Keyframe(1.0f,0.0f)); 


	public override void Awake()
	{
		base.Awake();
		m_Type = PickupType.Weapon;
		
		if (randomizeAmmo)
		{
			// The result is clamped to 1..maxAmmo so a weapon is never empty; with maxAmmo 30 and
			// a curve value of 0.5 you get 15.
			pickupData.m_Ammo = Mathf.Clamp(Mathf.FloorToInt(maxAmmo * randomAmmoCurve.Evaluate(Random.value)),1,maxAmmo);
		}
		
		Utilities.Assert("Ammo : "+pickupData.m_Ammo);
	}
	
	public override void pickupObject()
	{
		Utilities.Assert(this.name + " picked up!");
		Destroy(this.gameObject);
	}
	
	public override object getPickupData()
	{
		return this.pickupData;
	}
}
