using System;
using UnityEngine;

[Serializable]
public class touchDPad : inputJoystick
{
    //If true, the center of the joystick will be moved to the position of the first touch within the joystick's hotzone.
    public bool dynamicMode;
    private Vector2 m_currentCentrePos;
    private Vector2 m_handlePos;
	//Dynamic region rect that can take touch swipe rectangular area, first one hand finger touch on dynamic regionn
	//then move touch finger inside dynamic region.
   public Rect dynamicRegionRect;
   public Vector2 centrePos;
    //The size of the joystick, measured in pixels.
    public float m_joystickWidth;
    //The background texture of the joystick.
    public Texture2D m_joystickBg;
    //The size of the joystick handle, measured in pixels.
    public float m_handleWidth;
    //The thumb stick of the joystick.
    public Texture2D m_joystickHandle;
    //The thumb stick of the joystick when it is being actively touched.
    public Texture2D m_joystickHandleOn;
    //Whether or not the joystick is being actively touched.
    public bool joystickActive;
    private Rect m_joystickRect;
    //The bounds of the joystick handle.
    private Rect m_handleRect;
    //The bounds of the joystick, in Unity GUI space.
    private Rect m_joystickUIRect;
    //The bounds of the joystick handle, in Unity GUI space.
    private Rect m_handleUIRect;
    //The joystick's radius, in pixels
    private float m_joystickRadius;
    //The squared radius of the joystick.
    private float m_joystickRadiusSquared;
    //The value of the joystick in the x and y axis.
    private Vector2 m_axisValue;
    //scale factor, muliple the enties sizes with this factor to make them auto resolution adaptable.
	private float m_scaleFactor;
    private int m_fingerId = -1;

    public override void Initialize( float a_scaleFactor ) 
    {  
		m_fingerId = -1;
		m_scaleFactor = a_scaleFactor;
		
		// The region is divided by the scale factor on every call, so calling Initialize twice
		// shrinks it again.
		dynamicRegionRect.x /= a_scaleFactor;
		dynamicRegionRect.y /= a_scaleFactor;
		dynamicRegionRect.width /=  a_scaleFactor;
		dynamicRegionRect.height /=  a_scaleFactor;
		
        if ( !dynamicMode ) 
        { 
            recalculateBounds( centrePos ); 
        }
        // The radius must be set before any Moved touch arrives; a width of zero makes the axis
        // divide by zero.
        m_joystickRadius = m_joystickWidth / 2f;
        m_joystickRadiusSquared = m_joystickRadius * m_joystickRadius;
        m_isEnabled = true;
    }

    private void recalculateBounds( Vector2 a_centrePos ) 
    {
        m_handleRect = new Rect(a_centrePos.x - (m_handleWidth/2f), a_centrePos.y - (m_handleWidth/2f), m_handleWidth, m_handleWidth);
        // Touch y runs up from the bottom but GUI y runs down from the top, hence Screen.height
        // minus the top edge. With height 640, centre y 100 and width 80, the top is 640 - 140 =
        // 500.
        m_joystickUIRect = new Rect(a_centrePos.x - (m_joystickWidth/2f), Screen.height - (a_centrePos.y + (m_joystickWidth/2f)), m_joystickWidth, m_joystickWidth);
        m_handleUIRect = new Rect(a_centrePos.x - (m_handleWidth/2f), Screen.height - (a_centrePos.y + (m_handleWidth/2f)), m_handleWidth, m_handleWidth);
        m_handlePos = a_centrePos;
        m_currentCentrePos = a_centrePos;
    }
//Single swipe control module.....

    public override bool HandleTouch(Touch touch)
	{
		if(touch.phase ==TouchPhase.Began)
		{
			if(joystickActive)
			{
				if(touch.fingerId == m_fingerId)//for multi touch support
					return true;
				else
					return false;
			}
			if(!dynamicMode)
			{
				// In fixed mode only the small handle rect starts a drag, not the whole pad.
				if(m_handleRect.Contains(touch.position))
				{
					joystickActive = true;
					m_fingerId = touch.fingerId;
					m_axisValue = Vector2.zero;
					return true;
				}
			}
			else
			{
				if(dynamicRegionRect.Contains(touch.position))
				{
					recalculateBounds(touch.position);
					joystickActive = true;
					m_fingerId = touch.fingerId;
					m_axisValue = Vector2.zero;
					return true;
				}
			}
		}
		else if(touch.phase == TouchPhase.Moved)
		{
			if(!joystickActive || m_fingerId != touch.fingerId)
				return false;
			Vector2 diff = touch.position - m_currentCentrePos;
			Vector2 axisValue = Vector2.zero;
			// Inside the radius the axis scales linearly; outside, it is clamped to unit length
			// and the handle is pinned to the rim. With radius 50, an offset of (25,0) gives 0.5,
			// and (100,0) gives 1.0.
			if (diff.sqrMagnitude < m_joystickRadiusSquared) 
            {
                axisValue = diff / m_joystickRadius;
                m_handlePos = touch.position;
            }
            else 
            {
                axisValue = diff.normalized;
                m_handlePos = m_currentCentrePos + (axisValue * m_joystickRadius);
            }
			m_axisValue =axisValue;
			return true;
		}
		else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			if(!joystickActive || m_fingerId != touch.fingerId)
				return false;
			m_handlePos = m_currentCentrePos; //To reset stick to default position
			joystickActive = false;
			m_fingerId = -1;
			m_axisValue = Vector2.zero;
			return true;
		}
		else if(touch.phase == TouchPhase.Stationary)
		{
			if(!joystickActive || m_fingerId != touch.fingerId)
				return false;
			// The last axis is kept while the finger is still, so holding a direction keeps
			// moving.
			return true;
		}

		return false;
	}

    public override void OnInputUpdate()
    {
        m_handleRect.x = m_handlePos.x - (m_handleWidth / 2f);
        m_handleRect.y = m_handlePos.y - (m_handleWidth / 2f);
        m_handleUIRect.x = m_handleRect.x;
        // Handle y is mirrored from touch space to GUI space.
        m_handleUIRect.y = Screen.height - m_handlePos.y - (m_handleWidth / 2f);
    }

    public override void OnGUI()
    {
            // A dynamic stick is drawn only while it is held, since it has no fixed place.
            if ( !dynamicMode ) 
            {
                GUI.DrawTexture( m_joystickUIRect, m_joystickBg );
                if ( joystickActive ) 
                { 
                    GUI.DrawTexture( m_handleUIRect, m_joystickHandleOn ); 
                }
                else 
                { 
                    GUI.DrawTexture( m_handleUIRect, m_joystickHandle ); 
                }
            } 
            else if ( joystickActive ) 
            {
                GUI.DrawTexture( m_joystickUIRect, m_joystickBg );
                if ( joystickActive ) 
                { 
                    GUI.DrawTexture( m_handleUIRect, m_joystickHandleOn ); 
                }
                else 
                { 
                    GUI.DrawTexture( m_handleUIRect, m_joystickHandle ); 
                }
            }
    }

    public override Vector2 getAxis()
    {
        return m_axisValue;
    }

    public override void setState( bool a_state )
    {
        if ( !a_state ) 
        {
            m_handlePos = m_currentCentrePos; //To reset stick to default position
            joystickActive = false;
			m_fingerId = -1;
            m_axisValue = Vector2.zero;
        }
    }
}
