/*
 * Adds a steering wheel to touch input. Awake registers it as the Steering joystick and places it
 * in slot 1 of m_inputJoysticks.
 */
using UnityEngine;

[System.Serializable]
public class DrivingTouchInputManager : TouchInputManager 
{
	public accelerometerSteering steeringWheel;

	#region TouchInputManager Members

	public override void Awake()
	{
		base.Awake();
		
		NamedInputJoystick namedJoystick = new NamedInputJoystick();
		namedJoystick.joystick 		= steeringWheel;
		namedJoystick.joystickName 	= GameJoystick.Steering;
		
		// Growing the array by one keeps its existing entries; m_inputJoysticks needs at least two
		// slots.
		System.Array.Resize(ref m_staticInputJoysticks, m_staticInputJoysticks.Length + 1);
		m_staticInputJoysticks[m_staticInputJoysticks.Length - 1] = namedJoystick;		
		m_inputJoysticks[1] = steeringWheel;
	}	
		
	public override void Initialize()
	{ 
		base.Initialize();
		steeringWheel.Initialize(m_scaleFactor); 
		Enabled = true;
	}

	#endregion
}
