/*
 * The default third-person camera. Each late update adds camera-stick input to yaw x and pitch y,
 * publishes yaw as targetYRotation so the player provider turns the body, places the aim target
 * in front of the camera, then puts the camera behind a pivot above the player, raising the pivot
 * and pulling the camera in when geometry blocks the view, and narrows the field of view while
 * aiming. Shakes offset the pivot height.
 */
using UnityEngine;

public class BaseCameraProvider : CameraProvider
{
	public Transform target;
	public Transform player;
	/// <summary>
	/// Degrees per second per unit of stick input; aimSpeed replaces it while aiming and maxSpeed
	/// caps the result.
	/// </summary>
	public Vector2 speed = new Vector2(135.0f, 135.0f);
	public Vector2 aimSpeed = new Vector2(70.0f, 70.0f);
	public Vector2 maxSpeed = new Vector2(100.0f, 100.0f);
	public float yMinLimit = -90;
	public float yMaxLimit = 90;
	public float normalFOV = 60;
	public float zoomFOV = 30;
	public float lerpSpeed = 8;
	public Vector2 targetOffset = new Vector2(0.5f, 0.5f);
	public LayerMask hitLayer;

	/// <summary>
	/// x weights target.forward and z weights target.right; y is ignored and the sum is normalized.
	/// </summary>
	public Vector3 normalDirection;
	public Vector3 aimDirection;
	public Vector3 crouchDirection;
	public float normalHeight, crouchHeight, normalAimHeight;
	/// <summary>maxHeight is the pivot height approached when an obstacle sits close behind.</summary>
	public float maxHeight;
	public float normalDistance, crouchDistance, normalAimDistance, minDistance;

	public float maxShake = 2;
	public float minShake;
	public float minShakeSpeed, maxShakeSpeed;
	public int minShakeTimes, maxShakeTimes;
	public float maxShakeDistance;

	/// <summary>Camera pose for the next Initialize only, e.g. where a cutscene left the camera.</summary>
	public Transform m_InitTransform;

	private PlayerState _state;
	private Transform camTransform;
	private float x, y, deltaTime;
	private bool shake;
	private int shakeTimes, cShakeTimes;
	private float cShake, cShakeSpeed, cShakePos, cMaxShake;

	public override void Initialize(CameraController a_camera, PlayerController a_player)
	{
		base.Initialize(a_camera, a_player);
		_state = TPSController._state;
		camTransform = transform;
		// The pivot is placed by CameraMovement every frame, so it must not follow a parent.
		target.parent = null;
		shake = false;
		if (m_InitTransform != null)
		{
			camTransform.position = m_InitTransform.position;
			camTransform.rotation = m_InitTransform.rotation;
			m_InitTransform = null;
		}
		x = camTransform.eulerAngles.y;
		y = ClampAngle(camTransform.eulerAngles.x, yMinLimit, yMaxLimit);
		Debug.Log("Base Camera Init");
	}

	public override void OnCameraUpdate()
	{
	}

	public override void OnCameraLateUpdate()
	{
		if (m_initialized)
		{
			deltaTime = Time.deltaTime;
			Vector2 turnSpeed = _state.aim ? aimSpeed : speed;
			Vector2 input = m_inputManager.getAxis(GameJoystick.Camera);
			x += Mathf.Clamp(input.x * turnSpeed.x, -maxSpeed.x, maxSpeed.x) * deltaTime;
			y = ClampAngle(y - Mathf.Clamp(input.y * turnSpeed.y, -maxSpeed.y, maxSpeed.y) * deltaTime, yMinLimit, yMaxLimit);

			// The body follows the camera yaw
			_state.targetYRotation = x;
			CameraMovement();
			UpdateTarget();
		}
	}

	/// <summary>
	/// Aiming puts the aim target under the crosshair, otherwise at the offset; pitch -85..85 maps
	/// the height from 1 to 0 of its range. The point is 10 units in front of the camera.
	/// </summary>
	void UpdateTarget()
	{
		float pitch = 1 - (y + 85) / 170;
		Vector3 screenPoint = _state.aim
			? new Vector3(Screen.width * 0.5f, Screen.height * (0.3f + pitch * 0.24f), 10)
			: new Vector3(Screen.width * targetOffset.x, Screen.height * (0.4f + pitch * 0.16f), 10);
		_state.aimTarget.position = camera.ScreenToWorldPoint(screenPoint);
	}

	void CameraMovement()
	{
		Vector3 dir = _state.aim ? aimDirection : (_state.crouch ? crouchDirection : normalDirection);
		float targetHeight = _state.aim ? normalAimHeight : (_state.crouch ? crouchHeight : normalHeight);
		float targetDistance = _state.aim ? normalAimDistance : (_state.crouch ? crouchDistance : normalDistance);
		camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, _state.aim ? zoomFOV : normalFOV, deltaTime * lerpSpeed);

		Vector3 camDir = (dir.x * target.forward + dir.z * target.right).normalized;
		targetHeight += HandleCameraShake();

		// When the view is blocked, the pivot rises toward maxHeight the closer the hit is, and the
		// camera stops 0.1 short of what remains in the way.
		Vector3 cPos = player.position + new Vector3(0, targetHeight, 0);
		RaycastHit hit;
		if (Physics.Raycast(new Ray(cPos, camDir), out hit, targetDistance + 0.2f, hitLayer))
		{
			float dif = (hit.distance - 0.1f - minDistance) / (targetDistance - minDistance);
			cPos = player.position + new Vector3(0, Mathf.Lerp(maxHeight, targetHeight, Mathf.Clamp(dif, 0, 1)), 0);
		}
		if (Physics.Raycast(new Ray(cPos, camDir), out hit, targetDistance + 0.2f, hitLayer))
		{
			targetDistance = hit.distance - 0.1f;
		}

		// Shifting the look point sideways keeps the camera looking along the pivot's forward axis
		// with the player off-centre.
		Vector3 lookPoint = cPos + target.right * Vector3.Dot(camDir * targetDistance, target.right);
		camTransform.position = Vector3.Lerp(camTransform.position, cPos + camDir * targetDistance, lerpSpeed * deltaTime);
		camTransform.rotation = Quaternion.Slerp(camTransform.rotation, Quaternion.LookRotation(lookPoint - camTransform.position), lerpSpeed * deltaTime);

		target.position = cPos;
		target.rotation = Quaternion.Euler(y, x, 0);
	}

	/// <summary>
	/// The pivot offset moves at cShakeSpeed and reverses each time it passes cShakePos, until
	/// shakeTimes reversals.
	/// </summary>
	float HandleCameraShake()
	{
		if (!shake) return 0;
		cShake += cShakeSpeed * deltaTime;
		if (Mathf.Abs(cShake) > cShakePos)
		{
			cShakeSpeed *= -1;
			cShake = cShake > 0 ? cMaxShake : -cMaxShake;
			if (++cShakeTimes >= shakeTimes) shake = false;
		}
		return cShake;
	}

	/// <summary>
	/// Explosions shake harder the nearer they are; beyond maxShakeDistance nothing shakes.
	/// </summary>
	public void StartShake(float distance)
	{
		float t = distance / maxShakeDistance;
		if (!m_initialized || t > 1) return;
		t = 1 - Mathf.Clamp(t, 0, 1);
		cShakeSpeed = Mathf.Lerp(minShakeSpeed, maxShakeSpeed, t);
		shakeTimes = (int)Mathf.Lerp(minShakeTimes, maxShakeTimes, t);
		cShakePos = Mathf.Lerp(minShake, maxShake, t);
		cMaxShake = cShakePos;
		cShakeTimes = 0;
		shake = true;
	}

	/// <summary>A short kick for each shot; a running shake is not replaced.</summary>
	public void ShakeOnce(float a_maxShake)
	{
		if (m_initialized && !shake)
		{
			cShakeSpeed = 1;
			cShakeTimes = 0;
			shakeTimes = 4;
			cShakePos = 0.001f;
			cMaxShake = a_maxShake;
			shake = true;
		}
	}

	/// <summary>Puts the camera yaw back behind the player.</summary>
	void ResetCam()
	{
		x = player.eulerAngles.y;
	}

	static float ClampAngle(float angle, float min, float max)
	{
		if (angle > 180f) angle -= 360f;
		return Mathf.Clamp(angle, min, max);
	}
}
