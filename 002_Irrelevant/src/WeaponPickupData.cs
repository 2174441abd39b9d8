/*
 * Weapon id and ammo count that WeaponPickup returns as its pickup data.
 */
using UnityEngine;

[System.Serializable]
public class WeaponPickupData {
	
	public WeaponName m_Id;
	public int m_Ammo;
	
	
}
