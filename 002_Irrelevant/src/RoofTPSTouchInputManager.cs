/*
 * Adds accelerometer steering to the third-person touch controls by registering balanceAxis as the
 * Steering joystick.
 */
using System;
using UnityEngine;

/// <summary>
/// Touch Input manager with Accelerometer for RoofTopBounce game's third person view.
/// </summary>
[System.Serializable]
public class RoofTPSTouchInputManager : TPSTouchInputManager {
    
    public accelerometerSteering balanceAxis;

	public override void Awake ()
	{
		base.Awake();
		NamedInputJoystick accel = new NamedInputJoystick();
		accel.joystick = balanceAxis;
		accel.joystickName = GameJoystick.Steering;
		
		// This entry is appended after the d-pad and camera added by the TPS base, so the base
		// Initialize maps it into the Steering lookup slot.
		Array.Resize(ref m_staticInputJoysticks, m_staticInputJoysticks.Length+1);
		m_staticInputJoysticks[m_staticInputJoysticks.Length-1] = accel;
		
		m_inputJoysticks[1] = balanceAxis;
	}
	
	public override void Initialize ()
	{
		base.Initialize();
		balanceAxis.Initialize(m_scaleFactor);
		Enabled = true;
	}
}
