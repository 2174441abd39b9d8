using UnityEngine;

/// <summary>
/// Drives a chase car through its car control after its targets while _isActive is set: it steers
/// toward the current target and moves on to the next one within m_reachDistance, staying on the
/// last. Off, it lets go of the motor and brakes.
/// </summary>
public class AIFollowThug : MonoBehaviour
{
	public bool _isActive;
	public Thug_CarControl m_carControl;
	public Transform[] target;
	public float m_reachDistance = 10f;
	/// <summary>
	/// Degrees off the target that give full steer.
	/// </summary>
	public float m_fullSteerAngle = 35f;

	private int m_currentTarget;

	void Start()
	{
		m_carControl = GetComponent<Thug_CarControl>();
	}

	void FixedUpdate()
	{
		if(!_isActive)
		{
			m_carControl.motorInput = 0f;
			m_carControl.brakeInput = 1f;
			return;
		}
		
		if(m_currentTarget < target.Length - 1 && Vector3.Distance(transform.position, target[m_currentTarget].position) < m_reachDistance)
		{
			m_currentTarget++;
		}
		Vector3 l_toTarget = transform.InverseTransformPoint(target[m_currentTarget].position);
		float l_angle = Mathf.Atan2(l_toTarget.x, l_toTarget.z) * Mathf.Rad2Deg;
		m_carControl.steerInput = Mathf.Clamp(l_angle / m_fullSteerAngle, -1f, 1f);
		m_carControl.motorInput = 1f;
		m_carControl.brakeInput = 0f;
	}
}
