using System;
using UnityEngine;

/// <summary>
/// Accelerometer based steering. Used in third person view of RoofTopBounce game.
/// </summary>
[System.Serializable]
public class accelerometerSteering : inputJoystick {
	
	/// <summary>
	/// Curve for sensitivity of accelerometer based steering
	/// </summary>
	public AnimationCurve steeringCurve = new AnimationCurve(new Keyframe[]{new Keyframe(-1, -1),new Keyframe(0, 0),new Keyframe(1, 1)});

	private Vector2 m_axisValue;
	
	/// <summary>
	/// do initial startup jobs
	/// </summary>
	public override void Initialize(float a_scaleFactor)
	{
		// The scale factor is ignored because this control draws nothing on screen.
		m_axisValue = Vector2.zero;
		m_isEnabled = true;
	}
	
	/// <summary>
	/// This is never used for this class
	/// </summary>
	/// <returns>
	/// False always
	/// </returns>
	public override bool HandleTouch(Touch touch)
	{
		return false;
	}
	
	/// <summary>
	/// Called in unity's Update
	/// </summary>
	public override void OnInputUpdate()
	{
		// Device y tilt, negated, goes through the curve. With the default curve a tilt of -0.5
		// gives 0.5. Values outside -1..1 stay at the end keyframe values.
		m_axisValue.x = steeringCurve.Evaluate(-Input.acceleration.y);
	}
	
	/// <summary>
	/// This is never used for this class
	/// </summary>
	public override void OnGUI()
	{
		
	}
	
	/// <summary>
	/// Accelerometer actually only supports x axis so Y content is always 0.
	/// </summary>
	/// <returns>
	/// Vector2 containing value between -1 to 1.
	/// </returns>
	public override Vector2 getAxis()
	{
		// Only x is ever written, so y stays 0 after Initialize.
		return m_axisValue;
	}
}
