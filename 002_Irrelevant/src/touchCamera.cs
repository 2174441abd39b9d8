/*
 * Turns a single finger's drag into a camera look delta through the inputJoystick interface. The
 * first touch that begins while the camera is idle claims it, wherever it lands. That finger's
 * moves produce a shaped, bounded delta, and its release or setState(false) frees the camera.
 * Touches from other fingers make HandleTouch return false, so the caller can route them
 * elsewhere.
 */
using System;
using UnityEngine;

[Serializable]
public class touchCamera : inputJoystick
{
    private Vector2 m_axisValue;
    private Vector2 m_prevAxisValue;
    private bool joystickActive = false;
    private int m_fingerId;
public AnimationCurve cameraCurve =   new AnimationCurve( new Keyframe(-1,-1),
                                                                new Keyframe(0,0),
                                                                new Keyframe(1,1));
public float m_maxDelta = 14f;

    /// <summary>
    /// The scale factor is not used. Initialize only clears the axis and finger and enables the
    /// control.
    /// </summary>
    public override void Initialize( float a_scaleFactor ) 
    {        
        m_axisValue = Vector2.zero;
		joystickActive = false;
		m_fingerId = -1;
        m_isEnabled = true;
    }

	public override bool HandleTouch(Touch touch)
	{
		if(touch.phase ==TouchPhase.Began)
		{
			// While a finger is tracked, a new Began touch returns true only for that same finger.
			// Other fingers return false so they fall through to the caller.
			if(joystickActive) 
			{
				if(touch.fingerId == m_fingerId)
					return true;
				else
					return false;
			}
			joystickActive = true;
			m_fingerId = touch.fingerId;
			m_axisValue = Vector2.zero;
			return true;
		}
		else if(touch.phase == TouchPhase.Moved)
		{
			if(!joystickActive || m_fingerId != touch.fingerId)
				return false;
			m_axisValue = touch.deltaPosition;
			// Each axis is divided by m_maxDelta, clamped to -1..1, passed through the curve, and
			// scaled back. With the default curve and m_maxDelta 14, a delta of 7 stays 7, and a
			// delta of 21 clamps to 1 and gives 14.
			m_axisValue.x = cameraCurve.Evaluate(Mathf.Clamp(m_axisValue.x/m_maxDelta,-1.0f,1.0f)) * m_maxDelta;
			m_axisValue.y = cameraCurve.Evaluate(Mathf.Clamp(m_axisValue.y/m_maxDelta,-1.0f,1.0f)) * m_maxDelta;
			return true;
		}
		else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			if(!joystickActive || m_fingerId != touch.fingerId)
				return false;
			m_axisValue = Vector2.zero;
			joystickActive = false;
			m_fingerId = -1;
			return true;
		}
		else if(touch.phase == TouchPhase.Stationary)
		{
			if(!joystickActive || m_fingerId != touch.fingerId)
				return false;
			// A finger held still gives a zero axis, so the camera stops turning without waiting
			// for release.
			m_axisValue = Vector2.zero;
			return true;
		}

		return false;
	}

    public override void OnInputUpdate()
    {
        
    }

    public override void OnGUI()
    {
    }

    public override Vector2 getAxis()
    {
        return m_axisValue;
    }

    public override void setState( bool a_state )
    {
        // Only disabling does anything here. It drops the tracked finger and zeroes the axis.
        // Enabling leaves the state as it is.
        if ( !a_state ) 
        {            
            joystickActive = false;
			m_fingerId = -1;
            m_axisValue = Vector2.zero;
        }
    }
}
