using UnityEngine;

/// <summary>
/// Description :
/// Attach this script to the door , assign the relevant pivots. The script opens the doors in seq 1 by rotating in a given direction.
/// </summary>

public class OpenGateOnTrigger : MonoBehaviour 
{
	public Transform m_gateRightPivot;
	public Transform m_gateLeftPivot;
	public float m_RotationSpeed = 1.0f;
	public float m_GateRotationAngle = 70.0f;
	
	/// <summary>
	/// Degrees opened so far; OnDisable undoes exactly this amount.
	/// </summary>
	private float m_currentRotation = 0;
	private bool m_openDoor = false;

	/// <summary>
	/// The two pivots turn in opposite directions, so each is reversed with the opposite sign.
	/// </summary>
	void OnDisable( )
	{
		if(m_gateRightPivot != false)
		{
			//If the script is disabled , reset gates to original rotation.
			m_gateRightPivot.Rotate(Vector3.up , -m_currentRotation);
		}
		
		if(m_gateLeftPivot != false)
		{
			m_gateLeftPivot.Rotate(Vector3.up , m_currentRotation);				
		}
		
		m_currentRotation = 0;

	}

	/// <summary>
	/// Any collider opens the gate; there is no tag check.
	/// </summary>
	void OnTriggerEnter( Collider a_collider  )
	{
		//Open Doors when trigger is entered
		m_openDoor = true;
	}
	
	void Update()
	{
		if(m_openDoor == false)
			return;
		
		//If the gate angle is valid , rotate it 
		if(m_currentRotation < m_GateRotationAngle)
		{
			// Speed is in degrees per second, so the default 1.0 opens 70 degrees in about 70
			// seconds.
			float tempDeltaRotation = m_RotationSpeed * Time.deltaTime;
			m_currentRotation += tempDeltaRotation;
			m_gateRightPivot.Rotate( Vector3.up , tempDeltaRotation );
			m_gateLeftPivot.Rotate( Vector3.up , -tempDeltaRotation );
		}
		else
		{
			//If it is not valid end process
			m_openDoor = false;
		}
		
	}

}
