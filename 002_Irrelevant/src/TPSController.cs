/*
 * Builds the shared static PlayerState in Awake from components on this object and from inspector
 * references. Other code can then reach the player's transform, motor, leg animator, weapons, HUD
 * target and aim setup through TPSController._state.
 */
using UnityEngine;

public class TPSController : PlayerController {
	
	/// <summary>
	/// Because the field is static, each later TPSController Awake replaces the state the previous
	/// one built.
	/// </summary>
	public static PlayerState _state; //this is static. 
	public Transform m_aimTarget;
	
	public WeaponManager m_weaponManager;
	public HeadLookController m_headLookController;
	public Transform m_targetTranformReference;  //to prevent target from easing when player shoots
	public BasePlayerTarget m_playerTargetHud;
	
	void Awake(){
		_state = new PlayerState();
		_state.m_playerTransform = transform;
		_state.m_locomotion = gameObject.GetComponent<LegAnimator>();
		_state.m_controller = gameObject.GetComponent<CharacterController>();
		_state.m_motor = gameObject.GetComponent<PlayerCharacterMotor>();
		_state.m_headLookController = gameObject.GetComponent<HeadLookController>();
		_state.m_weaponManager = m_weaponManager;
		_state.m_playerTargetHud =  m_playerTargetHud;
		_state.aimTarget = m_aimTarget;
		_state.m_targetTranformReference = m_targetTranformReference;
		
		_state.m_headLookController.enabled = true;
		_state.aimDistance = 10f;
		TELSALIA.Utilities.NullAssert(_state.m_headLookController, "Head look m_controller not attached!");
	}
	
	// Use this for initialization
	void Start () {
	}
}
