/*
 * Manages the player's weapons. Stored weapons start disabled and are grouped into WeaponSlots
 * sorted by descending priority. Activating a slot disables the outgoing weapon and enables that
 * slot's current one. Start checks and sorts the slots, builds a name-to-type map used to find a
 * weapon's slot, and then draws the start slot. Each frame, while active and enabled, it follows
 * the pickup the PickupManager reports, adds ammo or shows add/replace prompts, takes the pickup
 * on the O key, and copies the current weapon's rounds to the HUD.
 */
using UnityEngine;
using TELSALIA;
using System.Collections.Generic;

public class WeaponManager : MonoBehaviour {

	/// <summary>
	/// Gates Update, holstering, toggling and slot activation; when false, Start also clears
	/// m_currentWeapon.
	/// </summary>
	public bool isActive;
	/// <summary>
	/// Store of weapon components the player can own; pickups take weapon objects from here by name
	/// and the HUD reads rounds from here.
	/// </summary>
	public Weapon[] m_Weapons;
	public Weapon m_currentWeapon;
	
	public AutoChangeOnPickupType m_AutoChangeToWeaponOnPickup;
	public WeaponSlot[] m_weaponsSlots;
	public WeaponSlot m_activeSlot;
	
	/// <summary>
	/// The weapon pickup already evaluated, so the same pickup is not processed again every frame;
	/// cleared once no pickup is current.
	/// </summary>
	private Pickup m_currentEnteredPickup;
	public HudWeapons hud;
	public PickupManager m_pickupManager;
	public CameraController m_CamController;
	public bool m_ThrowReplacedWeaponInWorld = true;
	public WeaponType m_startWeaponSlot = WeaponType.SECONDARY;
	
	/// <summary>
	/// While true, Update, toggling and holstering do nothing, and the holster properties report a
	/// holstered gun with zero times.
	/// </summary>
	public bool m_weaponsDisabled = true;
	/// <summary>
	/// Filled once in Start; maps a weapon name to its type so a picked-up weapon can be routed to
	/// the slot of that type.
	/// </summary>
	Dictionary <WeaponName,WeaponType> m_weaponNameTypeMap = new Dictionary<WeaponName, WeaponType>();
	
	public bool isGunHolstered{
		get{
			// Counts as holstered when weapons are disabled or when no weapon is drawn.
			return m_weaponsDisabled || m_currentWeapon == null;
		}
	}
	
	public float currentHolsteringTime{
		get{
			// Reads the active slot's current weapon; the value is zero when weapons are disabled
			// or no slot is active.
			if(!m_weaponsDisabled && m_activeSlot != null){
				return m_activeSlot.m_currentWeapon.holsteringTime;
			}
			return 0.0f;
		}
	}
		
	public float currentUnholsteringTime{
		get{
			if(!m_weaponsDisabled && m_activeSlot != null){
				return m_activeSlot.m_currentWeapon.unholsteringTime;
			}
			return 0.0f;
		}
	}
	
	void Awake(){
		// Disables every stored weapon before Start, so a weapon only becomes enabled when a slot
		// activates it.
		for(int i=0;i<m_Weapons.Length;i++){
			Debug.Log("Disabling : " + m_Weapons[i].gunName); 
			m_Weapons[i].enabled = false;
		}	
	}
	
	// Use this for initialization
	void Start () {
		// The order matters: slots are sorted before the start slot is chosen, and the map is
		// built before any pickup lookup needs it.
		checkSlotPriorities();
		createWeaponNameTypeMap();
		initializeWeaponSystem();
		
		// When inactive, activateWeaponSlot changed nothing, so this only clears any weapon
		// assigned in the inspector.
		if(!isActive)
		{
			m_currentWeapon = null;
		}
	}
		
	void initializeWeaponSystem(){
		// Takes the first slot of the start type in the sorted order, which is the
		// highest-priority one.
		m_activeSlot = getWeaponSlot(m_startWeaponSlot);
		TELSALIA.Utilities.NullAssert(m_activeSlot, "No weapon slot defined for start Weapon type : " + m_startWeaponSlot);
		
		if(m_activeSlot != null){
			// A slot that has weapons and a current weapon is drawn directly; otherwise toggling
			// looks for the next suitable slot.
			if(m_activeSlot.IsSwitchable()){
				activateWeaponSlot(m_activeSlot);
			}else{
				toggleWeaponSlot();
			}	
		}
		
		// Weapons stay disabled when no slot matches the start type.
		if (m_activeSlot == null) {
			m_weaponsDisabled = true;	
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive && !m_weaponsDisabled){
			if(m_pickupManager != null){
				checkPickupAndAddAmmo();
			}
			
			// O takes the pickup that checkPickupAndAddAmmo recorded just above on the same frame.
			if (Input.GetKeyDown(KeyCode.O)){
				if(m_currentEnteredPickup != null){
					handleWeaponPickup();
				}
			}
			
			if(hud != null){
				if (m_currentWeapon == null) {
					hud.isActive = false;
				} else {
					hud.isActive = true;
					// The weapon name's enum value doubles as the HUD index; for example, a name
					// that converts to 2 writes its rounds to hud.ammoRemaining[2].
					int id = (int)m_currentWeapon.weaponName;
					hud.selectedWeapon = id;
					// Finds the store entry with the same name; if names repeat, the last match
					// sets the HUD values.
					if(m_Weapons.Length > 0){
						for(int i=0; i < m_Weapons.Length; i++){
							int weaponId = (int)m_Weapons[i].weaponName;
							if(weaponId == id){
								hud.ammoRemaining[id] = m_Weapons[i].currentRounds;
								hud.weaponName = m_Weapons[i].weaponName;
							}
						}
					}
				}	
			}
		}
	}
	
	private void checkPickupAndAddAmmo(){
		if(m_pickupManager.currentPickup != null){
			// Only a weapon pickup that differs from the one already handled gets through, so each
			// new pickup is evaluated once while the player stays in it.
			if (m_pickupManager.currentPickup != m_currentEnteredPickup && m_pickupManager.currentPickup.Type == PickupType.Weapon) {
				m_currentEnteredPickup = m_pickupManager.currentPickup;
				WeaponPickupData weaponData = (WeaponPickupData)m_currentEnteredPickup.getPickupData();
				// If a weapon of that name is already held in a slot, it gains the pickup's ammo
				// and the pickup is consumed immediately.
				Weapon pickupWeapon = getWeaponFromSlots(weaponData.m_Id);
				if(pickupWeapon != null){
					pickupWeapon.AddAmmo(weaponData.m_Ammo);
					if(hud != null)
						hud.ShowPickupAddWeapon(weaponData.m_Id);
					m_currentEnteredPickup.pickupObject();
				}else{
					// Otherwise the HUD offers to add the weapon when its slot has room, or to
					// replace the slot's current weapon; the weapon is only taken on the O key.
					WeaponSlot pickupSlot = getWeaponSlotForWeapon(weaponData.m_Id);
					if(pickupSlot == null){
						TELSALIA.Utilities.AssertWarning("Weapon slot for the current pickup is not available");
					}else{
						if(pickupSlot.IsSlotAvailable()){
							if(hud != null)
								hud.ShowPickupAddWeapon(weaponData.m_Id);
						}else{
							if (hud != null) {
								if (pickupSlot.m_currentWeapon == null) {
									hud.ShowPickupAddWeapon(weaponData.m_Id);
								} else {
									hud.ShowPickupReplaceWeapon(weaponData.m_Id, pickupSlot.m_currentWeapon.weaponName);
								}
								
							}
							if (pickupSlot.m_currentWeapon != null)
								TELSALIA.Utilities.Assert("Replace weapon " +pickupSlot.m_currentWeapon.weaponName +" with " +weaponData.m_Id + " ?");
						}
					}
				}
			}
		}else{
			// With no pickup in range, the handled pickup is forgotten, so stepping back into it
			// evaluates it again.
			m_currentEnteredPickup = null;
			if (hud != null) {
				hud.HidePickup();
			}
		}
	}
	
	private void handleWeaponPickup(){
		// Uses the pickup recorded by checkPickupAndAddAmmo; the granted weapon object comes from
		// m_Weapons, not from the pickup.
		WeaponPickupData weaponData = (WeaponPickupData)m_currentEnteredPickup.getPickupData();
		WeaponSlot pickupSlot = getWeaponSlotForWeapon(weaponData.m_Id);
		// A weapon whose name is unmapped, or whose type has no slot, is ignored and the pickup
		// stays in the world.
		if(pickupSlot == null){
			return;
		}
		if(pickupSlot.IsSlotAvailable()){
				
			Weapon pickupWeapon = getWeaponFromStore(weaponData.m_Id);
			pickupSlot.AddWeapon(pickupWeapon, m_AutoChangeToWeaponOnPickup);
			// All always draws the new slot. Priority draws it only when the active slot's
			// priority is not higher: active 1 and pickup slot 3 switches, while active 3 and
			// pickup slot 1 does not.
			switch(m_AutoChangeToWeaponOnPickup){
			case AutoChangeOnPickupType.All :
				{
					activateWeaponSlot(pickupSlot);			
				}
				break;
				
			case AutoChangeOnPickupType.Priority:
				{
					if(m_activeSlot.m_Priority <= pickupSlot.m_Priority){
						activateWeaponSlot(pickupSlot);
					}
				}
				break;
				
			default:
				//do nothing	
				break;
			}
			
		}else{
			//create a weapon pickup of the current weapon and put it into the world
			
			Weapon pickupWeapon = getWeaponFromStore(weaponData.m_Id);
			// With throwing enabled, spawns a pickup for the outgoing weapon at the player holding
			// all of its ammo; for example, 3 clips of 30 plus 12 loaded gives 102.
			if(m_ThrowReplacedWeaponInWorld && pickupSlot.m_currentWeapon != null){
				GameObject weaponPickupPrefab = m_pickupManager.GetWeaponPickupPrefab(pickupSlot.m_currentWeapon.weaponName);
				GameObject spawnedWepPickup = (GameObject)Instantiate(weaponPickupPrefab, transform.position, transform.rotation);
				Weapon currentWeapon = pickupSlot.m_currentWeapon;
				WeaponPickup pickupData = spawnedWepPickup.GetComponent<WeaponPickup>();
				pickupData.pickupData.m_Ammo = (currentWeapon.totalClips * currentWeapon.clipSize) + currentWeapon.currentRounds;
			}
			
			// Puts the new weapon at the current weapon's index, enables it, and re-sorts the
			// slot's weapons.
			pickupSlot.ReplaceWeapon(pickupWeapon);
			switch(m_AutoChangeToWeaponOnPickup){
			case AutoChangeOnPickupType.All :
				{
					activateWeaponSlot(pickupSlot);			
				}
				break;
				
			case AutoChangeOnPickupType.Priority:
				{
					if(m_activeSlot.m_Priority <= pickupSlot.m_Priority){
						activateWeaponSlot(pickupSlot);
					}
				}
				break;
				
			default:
				//do nothing	
				break;
			}
			
		}
		// Reached in both branches once a slot was found, so the pickup is consumed whether the
		// weapon was added or replaced.
		m_currentEnteredPickup.pickupObject();
	}
	
	/// <summary>
	/// Returns false when weapons are inactive or disabled, or when unholstering finds no slot with
	/// a weapon. Holstering disables the active slot's weapon and clears m_currentWeapon.
	/// </summary>
	public bool ToggleHolstering(bool a_holster){
		//if weapons not enabled then return false
		if(isActive && !m_weaponsDisabled){
			if(!a_holster){
				if(m_activeSlot != null){
					if(m_activeSlot.m_currentWeapon != null){
						// Drawing prefers the active slot if it holds any weapon; Activate falls
						// back to the slot's first weapon when none is current.
						activateWeaponSlot(m_activeSlot);
					}else if(!m_activeSlot.IsEmpty()){
						activateWeaponSlot(m_activeSlot);
					}else{
						return activateFirstSlotWithWeapon();	
					}
				}else{
					return activateFirstSlotWithWeapon();	
				}
				if(hud)	hud.isActive = true; //set this only if the update exits earlier due to if conditions
				return true;
							
			}else{
				m_activeSlot.Deactivate();
				m_currentWeapon = null;
				if(hud)  hud.isActive = false; //set this only if the update exits earlier due to if conditions
				return true;
				
			}
		}
		return false;
	}
	
	/// <summary>
	/// Places the weapon in the slot for its type, replacing that slot's current weapon if it has
	/// one, and draws the slot. The weapon's name must already be in the map built from m_Weapons.
	/// </summary>
	public void AddAndSwitchToWeapon(Weapon a_weapon)
	{
		
		WeaponSlot weaponSlot = getWeaponSlotForWeapon(a_weapon.weaponName);
		weaponSlot.ReplaceWeapon(a_weapon);
		activateWeaponSlot(weaponSlot);
	}
	
		
	public void ToggleWeapon(){
		Debug.Log("Toggle Weapon");
		toggleWeaponSlot();
	}
	
	private bool activateFirstSlotWithWeapon(){
		WeaponSlot a_slot = getFirstSlotWithWeapon();
		if(a_slot != null){
			activateWeaponSlot(a_slot);	
			return true;
		}	
		return false;
	}
		
	private void toggleWeaponSlot(){
		if(isActive && !m_weaponsDisabled){
			if(m_weaponsSlots == null){
				TELSALIA.Utilities.Assert("No weapon slots defined. Cannot toggle!");
				return ;
			}
			
			// With no active slot, the first slot, which has the highest priority after sorting,
			// is drawn without checking whether it holds weapons.
			if(m_activeSlot == null){
				activateWeaponSlot(m_weaponsSlots[0]);
				return ;
			}
			
			int index = System.Array.IndexOf(m_weaponsSlots, m_activeSlot);
			if(index != -1){
				// Walks the other slots cyclically, starting after the active one. For example,
				// with 4 slots and active index 2 it checks 3, 0 and 1, then stops at the first
				// toggleable, sized slot with a current weapon. If none qualifies, nothing
				// changes.
				for(int i=index+1; i< (index+m_weaponsSlots.Length); i++){
					int idx = i % m_weaponsSlots.Length;
					if( m_weaponsSlots[idx].m_isToggleable
						&& m_weaponsSlots[idx].m_SlotSize > 0 && m_weaponsSlots[idx].m_currentWeapon != null){
					
						// here we want to switch
						activateWeaponSlot(m_weaponsSlots[idx]);
						break; //once activated we break out of the for
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Does nothing when inactive or when given null. Activating the already active slot
	/// deactivates it and then re-enables its current weapon.
	/// </summary>
	private void activateWeaponSlot(WeaponSlot a_weaponSlot){
		if(isActive && a_weaponSlot != null){
			if(m_activeSlot != null){
				m_activeSlot.Deactivate();
			}
			
			m_activeSlot = a_weaponSlot;
			m_activeSlot.Activate();
			m_currentWeapon = m_activeSlot.m_currentWeapon;
		}
	}
	
	/// <summary>
	/// Returns the first weapon of that name found across the slots, or null when no slot holds
	/// one.
	/// </summary>
	private Weapon getWeaponFromSlots(WeaponName a_type){
		if(m_weaponsSlots != null){
			foreach(WeaponSlot slot in m_weaponsSlots){
				Weapon weapon = slot.GetWeapon(a_type);
				if(weapon != null){
					return weapon;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Slots are sorted by descending priority, so this is the highest-priority slot holding a
	/// weapon.
	/// </summary>
	private WeaponSlot getFirstSlotWithWeapon(){
		if(m_weaponsSlots != null){
			foreach(WeaponSlot slot in m_weaponsSlots){
				if(!slot.IsEmpty()){
					return slot;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// When the store has no weapon of that name, raises an error assert and returns null.
	/// </summary>
	private Weapon getWeaponFromStore(WeaponName a_name){
		if(m_Weapons != null){
			foreach(Weapon weapon in m_Weapons){
				if(weapon.weaponName == a_name){
					return weapon;
				}
			}
		}

		TELSALIA.Utilities.AssertError("Pickup weapon not added to Weapon store!");
		return null;
	}
	
	private WeaponSlot getWeaponSlot(WeaponType a_type){
		if(m_weaponsSlots != null){
			foreach(WeaponSlot slot in m_weaponsSlots){
				if(slot.m_Type == a_type){
					return slot;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Two-step lookup: the name maps to a type, then the type maps to the first slot of that type
	/// in priority order. An unmapped name yields null.
	/// </summary>
	private WeaponSlot getWeaponSlotForWeapon(WeaponName a_weaponName){
		Debug.Log(a_weaponName);
		Debug.Log(m_weaponNameTypeMap);
		// The initial value is overwritten by TryGetValue and is never used on a miss.
		WeaponType a_type = WeaponType.PRIMARY;
		if(m_weaponNameTypeMap.TryGetValue(a_weaponName, out a_type))
			return getWeaponSlot(a_type);
		
		return null;
	}
	
	/// <summary>
	/// Reports every pair of slots with equal priority but still sorts them. For example,
	/// priorities 1, 3 and 2 become 3, 2 and 1, which is the order used by toggling and slot
	/// lookups. Tied slots land in an unspecified order because Array.Sort is not stable.
	/// </summary>
	private void checkSlotPriorities(){
		if(m_weaponsSlots == null){
			TELSALIA.Utilities.Assert("No weapon slots defined!");
			return ;
		}
		
		for(int i=0;i<m_weaponsSlots.Length;i++){
			if(i != (m_weaponsSlots.Length-1)){
				for(int j = i+1; j < m_weaponsSlots.Length; j++){
					if(m_weaponsSlots[i].m_Priority == m_weaponsSlots[j].m_Priority){
						TELSALIA.Utilities.AssertError("Weapon slots " +i + "," +j + " cannot have same priorities");
					}
				}
			}
		}
		
		//sort the array aska priority in descending order
		System.Array.Sort<WeaponSlot>(m_weaponsSlots, sortDescSlotsComparison);
	}
	
	void createWeaponNameTypeMap(){
		if(m_Weapons != null){
			foreach(Weapon weapon in m_Weapons){
				// When names repeat, the first weapon's type is kept.
				if(!m_weaponNameTypeMap.ContainsKey(weapon.weaponName)){
					m_weaponNameTypeMap.Add(weapon.weaponName, weapon.weaponType);
				}
			}
		}
	}
	
	/// <summary>
	/// Orders slots by ascending priority and puts null slots first.
	/// </summary>
	private int sortAscSlotsComparison(WeaponSlot _a, WeaponSlot _b){
		if(_a == null){
			if(_b == null){
				return 0;
			}
			return -1;
		}
		
		if(_b == null){
			return 1;	
		}
		
		if(_a.m_Priority < _b.m_Priority){
			return -1;
		}
		
		if(_a.m_Priority == _b.m_Priority){
			return 0;
		}
		
		return 1;
	}
	
	/// <summary>
	/// Orders higher priority first and null slots last; for example, priorities 5 and 2 compare as
	/// -1, which puts 5 ahead.
	/// </summary>
	private int sortDescSlotsComparison(WeaponSlot _a, WeaponSlot _b){
		if(_a == null){
			if(_b == null){
				return 0;
			}
			return 1;
		}
		
		if(_b == null){
			return -1;	
		}
		
		if(_a.m_Priority < _b.m_Priority){
			return 1;
		}
		
		if(_a.m_Priority == _b.m_Priority){
			return 0;
		}
		
		return -1;
	}
}
