using UnityEngine;

/// <summary>
/// Shared player blackboard, built by TPSController.Awake. Providers write the action flags,
/// cameras write the yaw and the aim point, weapons, turret and AI read them.
/// </summary>
public class PlayerState
{
	public Transform m_playerTransform;
	public LegAnimator m_locomotion;
	public CharacterController m_controller;
	public PlayerCharacterMotor m_motor;
	public HeadLookController m_headLookController;
	public WeaponManager m_weaponManager;
	public BasePlayerTarget m_playerTargetHud;
	public Weapon m_currentWeapon;
	public Transform aimTarget;
	public Transform m_targetTranformReference;
	public float aimDistance;
	/// <summary>Yaw the player turns toward, written by the camera providers.</summary>
	public float targetYRotation;

	public bool fire;
	public bool aim;
	public bool firing;
	public bool reloading;
	public bool holstering;
	public bool unholstering;
	public bool inAir;
	public bool crouch;
	public bool walk;
	public bool inCover;
	public bool dead;
	public bool hurt;
	public bool canRun = true;
	public bool targetSnapped;
}
