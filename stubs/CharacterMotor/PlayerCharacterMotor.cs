// Stand-in for the stock CharacterMotor script (as PlayerCharacterMotor), written for
// this project: moves the CharacterController with per-axis speed caps, acceleration, gravity and
// jump.
using UnityEngine;

public class PlayerCharacterMotor : MonoBehaviour
{
	[System.Serializable]
	public class CharacterMotorMovement
	{
		public float maxForwardSpeed = 10.0f;
		public float maxSidewaysSpeed = 10.0f;
		public float maxBackwardsSpeed = 10.0f;
		[System.NonSerialized] public CollisionFlags collisionFlags;
		[System.NonSerialized] public Vector3 velocity;
	}

	const float c_groundAcceleration = 30.0f, c_airAcceleration = 20.0f, c_gravity = 10.0f, c_maxFallSpeed = 20.0f, c_jumpHeight = 1.0f;

	public bool canControl = true;
	[System.NonSerialized] public Vector3 inputMoveDirection = Vector3.zero;
	[System.NonSerialized] public bool inputJump = false;
	[System.NonSerialized] public bool grounded = true;
	public CharacterMotorMovement movement = new CharacterMotorMovement();

	private CharacterController m_controller;
	private float m_lastJumpButtonTime = -100;

	void Awake()
	{
		m_controller = GetComponent<CharacterController>();
	}

	void Update()
	{
		float dt = Time.deltaTime;
		if (dt <= 0) return;
		Vector3 velocity = movement.velocity;

		// Steer the horizontal velocity toward the input, within the acceleration limit
		Vector3 desired = canControl ? DesiredHorizontalVelocity() : Vector3.zero;
		if (!grounded) velocity.y = 0;
		Vector3 change = desired - new Vector3(velocity.x, 0, velocity.z);
		float maxChange = (grounded ? c_groundAcceleration : c_airAcceleration) * dt;
		if (change.magnitude > maxChange) change = change.normalized * maxChange;
		if (grounded || canControl) velocity += change;
		if (grounded) velocity.y = Mathf.Min(velocity.y, 0);

		// Gravity and jump
		if (!inputJump || !canControl) m_lastJumpButtonTime = -100;
		else if (m_lastJumpButtonTime < 0) m_lastJumpButtonTime = Time.time;
		if (grounded) velocity.y = Mathf.Min(0, velocity.y) - c_gravity * dt;
		else velocity.y = Mathf.Max(movement.velocity.y - c_gravity * dt, -c_maxFallSpeed);
		if (grounded && canControl && Time.time - m_lastJumpButtonTime < 0.2f)
		{
			grounded = false;
			m_lastJumpButtonTime = -100;
			velocity.y = (float)System.Math.Sqrt(2 * c_jumpHeight * c_gravity);
		}

		Vector3 lastPosition = transform.position;
		movement.collisionFlags = m_controller.Move(velocity * dt);
		Vector3 moved = (transform.position - lastPosition) / dt;
		// Keep the intended horizontal velocity along the way actually gone, and the fall speed while falling
		Vector3 oldH = new Vector3(velocity.x, 0, velocity.z);
		movement.velocity = oldH == Vector3.zero ? Vector3.zero : oldH * Mathf.Clamp01(Vector3.Dot(new Vector3(moved.x, 0, moved.z), oldH) / oldH.sqrMagnitude);
		movement.velocity.y = moved.y < velocity.y - 0.001f && moved.y < 0 ? velocity.y : moved.y;
		grounded = (movement.collisionFlags & CollisionFlags.Below) != 0;
		if (grounded) movement.velocity.y = 0;
	}

	/// <summary>Throws the character: it leaves the ground with this velocity.</summary>
	public void SetVelocity(Vector3 a_velocity)
	{
		grounded = false;
		movement.velocity = a_velocity;
	}

	Vector3 DesiredHorizontalVelocity()
	{
		Vector3 local = transform.InverseTransformDirection(inputMoveDirection);
		return transform.TransformDirection(local * MaxSpeedInDirection(local));
	}

	/// <summary>The speed cap on the ellipse of the forward/backward and sideways caps.</summary>
	float MaxSpeedInDirection(Vector3 a_dir)
	{
		Vector3 dir = new Vector3(a_dir.x, 0, a_dir.z).normalized;
		float zMax = dir.z > 0 ? movement.maxForwardSpeed : movement.maxBackwardsSpeed, k = 0;
		if (dir.x != 0) k += dir.x * dir.x / (movement.maxSidewaysSpeed * movement.maxSidewaysSpeed);
		if (dir.z != 0) k += dir.z * dir.z / (zMax * zMax);
		return k > 0 ? 1 / (float)System.Math.Sqrt(k) : 0;
	}
}
