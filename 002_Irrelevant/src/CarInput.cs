using UnityEngine;

/// <summary>
/// Feeds the driving input that the touch scripts store in InputTpsDriving into the car's
/// CarControl each physics step: tilt (or stick) steering, the accelerate button (or stick), and the
/// decelerate button, which brakes while the car rolls forward and reverses once it has stopped.
/// speedForward is the car's signed speed along its forward axis (negative when reversing).
/// </summary>
public class CarInput : MonoBehaviour
{
	public float speedForward;

	private CarControl m_car;

	void Awake()
	{
		m_car = GetComponent<CarControl>();
	}

	void FixedUpdate()
	{
		speedForward = transform.InverseTransformDirection(rigidbody.velocity).z;
		float l_accel = Mathf.Clamp01(InputTpsDriving.accel + (InputTpsDriving.isAccelPressed ? 1f : 0f));
		bool l_decel = InputTpsDriving.isDecelPressed || InputTpsDriving.accel < 0f;
		m_car.steerInput = InputTpsDriving.steering + InputTpsDriving.SetstearingXYNew.x / 100f;
		m_car.motorInput = l_decel && speedForward <= 0.5f ? -1f : l_accel;
		m_car.brakeInput = l_decel && speedForward > 0.5f ? 1f : 0f;
		m_car.handbrakeInput = InputTpsDriving.mBrakeInActionNew ? 1f : 0f;
	}
}
