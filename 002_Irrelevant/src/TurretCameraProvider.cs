/*
 * Turret camera. The camera stick turns the turret pivot, up to m_MaxY degrees left or right and
 * m_MaxX up or down; the camera sits at the turret's camera position, and the aim target is put
 * aimDistance ahead along its view, where the turret's shots go.
 */
using UnityEngine;

public class TurretCameraProvider : CameraProvider
{
	public Turret m_currentTurret;
	/// <summary>Degrees per second at full stick.</summary>
	public float m_turnSpeed = 60.0f;

	private PlayerState _state;
	private Quaternion m_pivotRotation;
	private float m_yaw, m_pitch;

	public override void Initialize(CameraController a_camera, PlayerController a_player)
	{
		base.Initialize(a_camera, a_player);

		_state = TPSController._state;
		m_pivotRotation = m_currentTurret.turretPivot.localRotation;
		m_yaw = 0;
		m_pitch = 0;
	}

	public override void DeInitialize()
	{
		base.DeInitialize();

		// Cleared on exit, like the player side; the turret assigns itself again on the next use.
		m_currentTurret = null;
	}

	public override void OnCameraUpdate()
	{
	}

	public override void OnCameraLateUpdate()
	{
		if (m_initialized)
		{
			Vector2 input = m_inputManager.getAxis(GameJoystick.Camera);
			m_yaw = Mathf.Clamp(m_yaw + input.x * m_turnSpeed * Time.deltaTime, -m_currentTurret.m_MaxY, m_currentTurret.m_MaxY);
			m_pitch = Mathf.Clamp(m_pitch - input.y * m_turnSpeed * Time.deltaTime, -m_currentTurret.m_MaxX, m_currentTurret.m_MaxX);
			m_currentTurret.turretPivot.localRotation = m_pivotRotation * Quaternion.Euler(m_pitch, m_yaw, 0);

			transform.position = m_currentTurret.turretCameraPosition.position;
			transform.rotation = m_currentTurret.turretCameraPosition.rotation;
			_state.aimTarget.position = transform.position + transform.forward * _state.aimDistance;
		}
	}
}
