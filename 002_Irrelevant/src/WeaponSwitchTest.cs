using UnityEngine;

public class WeaponSwitchTest : MonoBehaviour {
	
	public Weapon weaponToSwitchTo;
	// Use this for initialization
	void Awake ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Debug key: pressing M gives the player the weapon and switches to it.
		if(Input.GetKeyUp(KeyCode.M))
		{
			TPSController._state.m_weaponManager.AddAndSwitchToWeapon(weaponToSwitchTo);
		}
	}
}
