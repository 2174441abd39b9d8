using UnityEngine;

/// <summary>
/// Holds the weapons of one type, up to m_SlotSize, kept sorted with the highest weaponPriority
/// first.
/// </summary>
[System.Serializable]
public class WeaponSlot {

	public Weapon[] m_Weapons;
	public Weapon m_currentWeapon;
	public int m_Priority;
	public int m_SlotSize;
	public WeaponType m_Type;
	public bool m_isToggleable = true;
	
	/// <summary>
	/// Unity's serializer may overwrite these fields after construction, so the array sized here
	/// may be replaced.
	/// </summary>
	public WeaponSlot(){
		if(m_Weapons == null){
			m_Weapons = new Weapon[m_SlotSize];
		}
	}
	
	public Weapon GetWeapon(WeaponName a_type){
		if(m_Weapons != null){
			foreach(Weapon weapon in m_Weapons){
				if(weapon.weaponName == a_type){
					return weapon;
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// The array grows by one for each weapon added, so its length counts the weapons held.
	/// </summary>
	public bool IsSlotAvailable(){
		//if array is null or slot is 0, return false
		if(m_Weapons != null){
			if(m_Weapons.Length < m_SlotSize){
				return true;
			}
		}else if( m_SlotSize > 0){
			//means slot size is > 0 but no weapons were initially added
			return true;
		}
		
		return false;
	}
	
	public bool AddWeapon(Weapon a_weaponToAdd, AutoChangeOnPickupType a_autoChange){
		//first check if slot is available
		if(IsSlotAvailable()){
			//then add the weapon to the array
			
			//resize the array do not create new array bcoz current weapons
			//will be overwritten. Also adding to the first available slot
			if(m_Weapons == null || m_Weapons.Length == 0){
				// An empty array is replaced with a new one-element array; otherwise Array.Resize
				// keeps the weapons already held.
				m_Weapons = new Weapon[1];	
			}else{
				System.Array.Resize(ref m_Weapons, (m_Weapons.Length + 1));	
			}
			
			m_Weapons[m_Weapons.Length - 1]	= a_weaponToAdd;
						
			
			//then check the auto change criteria to see if we immediately want to activate the newly added weapon
			if(m_currentWeapon == null){
				m_currentWeapon = a_weaponToAdd;
			}else if(a_autoChange == AutoChangeOnPickupType.All){	
				m_currentWeapon = a_weaponToAdd;	
			}else if(a_autoChange == AutoChangeOnPickupType.Priority){
				//check if the currentWeapon priority is <= toBeAdded weapon
				if(m_currentWeapon.weaponPriority <= a_weaponToAdd.weaponPriority){
					m_currentWeapon = a_weaponToAdd;
				}
			}

			//finally sort the array according to the priority
			System.Array.Sort(m_Weapons, sortDescWeaponComparison);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Swaps the current weapon in place; with no array or no current weapon it falls back to
	/// adding.
	/// </summary>
	public bool ReplaceWeapon(Weapon a_weaponToAdd){
		if(m_Weapons == null || m_currentWeapon == null){
			return AddWeapon(a_weaponToAdd, AutoChangeOnPickupType.All);
		}
		
		//change the array item's type
		int index = System.Array.IndexOf(m_Weapons, m_currentWeapon);
		if(index == -1){
			TELSALIA.Utilities.AssertError("Current weapon " + m_currentWeapon.weaponName + " not found in slot " +m_Type);
		}
		
		//disable current weapon
		m_currentWeapon.enabled = false;

		//replace the current weapon
		m_Weapons[index] = a_weaponToAdd;
		m_currentWeapon = a_weaponToAdd;
		
		//enable current weapon
		m_currentWeapon.enabled = true;
		
		//sort the array
		System.Array.Sort(m_Weapons, sortDescWeaponComparison);

		
		TELSALIA.Utilities.Assert("Weapon replaced with : " + a_weaponToAdd.weaponName);
		return true;
	}
	
	/// <summary>
	/// With no current weapon it picks index 0, the highest priority; it fails only when the slot
	/// is empty.
	/// </summary>
	public bool Activate(){
	
		if(m_currentWeapon == null){
			if(m_Weapons.Length > 0){
				m_currentWeapon = m_Weapons[0];
			}else{
				TELSALIA.Utilities.Assert("Cannot activate slot : " + m_Type + " as no weapons are added"); 
				return false;	
			}
		}

		m_currentWeapon.enabled = true;
		return true;
	}
	
	public bool Deactivate(){
		if(m_currentWeapon != null){
			m_currentWeapon.enabled = false;
		}
		return true;
	}
	
	public bool IsEmpty(){
		if(m_Weapons.Length == 0){
			return true;
		}
		
		return false;
	}
	
	public bool IsFull(){
		if(m_Weapons.Length == m_SlotSize){
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// A slot can be switched to only when it holds weapons and one of them is current.
	/// </summary>
	public bool IsSwitchable(){
		if(m_Weapons.Length > 0 && m_currentWeapon != null){
			return true;
		}
		return false;	
	}
	
	private int sortAscWeaponComparison(Weapon _a, Weapon _b){
		if(_a == null){
			if(_b == null){
				return 0;
			}
			return -1;
		}
		
		if(_b == null){
			return 1;	
		}
		
		if(_a.weaponPriority < _b.weaponPriority){
			return -1;
		}
		
		if(_a.weaponPriority == _b.weaponPriority){
			return 0;
		}
		
		return 1;
	}
	
	/// <summary>
	/// Null weapons sort after real ones.
	/// </summary>
	private int sortDescWeaponComparison(Weapon _a, Weapon _b){
		if(_a == null){
			if(_b == null){
				return 0;
			}
			return 1;
		}
		
		if(_b == null){
			return -1;	
		}
		
		if(_a.weaponPriority < _b.weaponPriority){
			return 1;
		}
		
		if(_a.weaponPriority == _b.weaponPriority){
			return 0;
		}
		
		return -1;
	}
}
