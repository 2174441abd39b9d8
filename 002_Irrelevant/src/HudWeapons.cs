using UnityEngine;

/// <summary>
/// Weapon HUD: the drawn weapon with the rounds left in its clip, and the prompt shown while the
/// player stands on a weapon pickup.
/// </summary>
public class HudWeapons : MonoBehaviour
{
	public bool isActive;
	public int selectedWeapon;
	public WeaponName weaponName;
	/// <summary>Rounds in the clip, indexed by (int)WeaponName.</summary>
	public int[] ammoRemaining = new int[System.Enum.GetValues(typeof(WeaponName)).Length];
	public Rect m_weaponRect = new Rect(10, 10, 200, 30);
	public Rect m_pickupRect = new Rect(10, 50, 300, 30);

	private string m_pickupMessage = null;

	public void ShowPickupAddWeapon(WeaponName a_weapon)
	{
		m_pickupMessage = "Pick up " + a_weapon;
		Debug.Log(m_pickupMessage);
	}

	public void ShowPickupReplaceWeapon(WeaponName a_newWeapon, WeaponName a_currentWeapon)
	{
		m_pickupMessage = "Replace " + a_currentWeapon + " with " + a_newWeapon;
		Debug.Log(m_pickupMessage);
	}

	public void HidePickup()
	{
		m_pickupMessage = null;
	}

	void OnGUI()
	{
		if (isActive)
		{
			GUI.Label(m_weaponRect, weaponName + " " + ammoRemaining[selectedWeapon]);
		}
		if (m_pickupMessage != null)
		{
			GUI.Label(m_pickupRect, m_pickupMessage);
		}
	}
}
