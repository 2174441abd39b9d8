/*
 * Remembers the single pickup the player is inside, using the enter and exit messages sent by
 * Pickup. It also maps weapon names to pickup prefabs.
 */
using UnityEngine;
using TELSALIA;
using System;

[System.Serializable]
public class WeaponPrefabMap
{
	public WeaponName m_WeaponName;
	public GameObject m_WeaponPrefab;	
}

[System.Serializable]
public class PickupManager : MonoBehaviour {


	public WeaponPrefabMap[] m_WeaponPickupPrefabs;
	
	private ColliderPickupPair m_currentPickupPair;
	
	public Pickup currentPickup 
	{ 
		get 
		{ 
			return m_currentPickupPair.pickup; 
		}
	}
	
	void Awake()
	{
		m_currentPickupPair.collider = null;
		m_currentPickupPair.pickup = null;
	}
	
	void OnPickupEnter(Collider a_pickupCollider)
	{
		Pickup pickupObject = a_pickupCollider.gameObject.GetComponent<Pickup>();
		Utilities.Assert("Pickup enter");
		Utilities.NullAssert(pickupObject,"Invalid pickup object");
		
		m_currentPickupPair.pickup = pickupObject;
		m_currentPickupPair.collider = a_pickupCollider;
	}
	
	void OnPickupExit(Collider a_pickupCollider)
	{
		Utilities.Assert("Pickup exit");
		
		// Clearing only on a matching collider means that leaving an older overlapping pickup does
		// not drop a newer one entered since.
		if (a_pickupCollider == m_currentPickupPair.collider)
		{
			m_currentPickupPair.collider = null;
			m_currentPickupPair.pickup = null;
		}
	}
	
	public GameObject GetWeaponPickupPrefab(WeaponName a_weaponName)
	{
		foreach (WeaponPrefabMap mapping in m_WeaponPickupPrefabs)
		{
			if (mapping.m_WeaponName == a_weaponName)
			{
				return mapping.m_WeaponPrefab;
			}
		}
		// Returns null when no entry matches; with duplicate names, the first entry wins.
		return null;
	}
	

}
