/*
 * A touch joystick claims one finger when a touch begins over its handle. Each move of that finger
 * becomes a direction of length at most one, which is sent to InputTps.SetMoveDirection and
 * returned to zero when the finger lifts. Initialize must run first, because it builds the rects
 * and the radius from the textures and centrePos. OnInputUpdate copies m_handlePos, set by
 * HandleTouch, into the rects that hit-testing and OnGUI use. Touch rects keep the touch origin at
 * bottom-left, and GUI rects flip y with Screen.height.
 */
using UnityEngine;

[System.Serializable()]
public class InputJoystick1 {
	
	/// <summary>
	/// Holds -1 while no finger owns the joystick; HandleTouch claims it on Began and resets it on
	/// Ended or Canceled.
	/// </summary>
	int m_fingerId = -1;
	public Vector2 centrePos;
	
	private Vector2 m_handlePos;
	
	public Texture2D m_joystickBg;
	public Texture2D m_joystickHandle;
	public Texture2D m_joystickHandleOn;
	
	public bool joystickActive;
	
	private Rect m_joystickRect;
	private Rect m_handleRect;
	
	private Rect m_joystickUIRect;
	private Rect m_handleUIRect;
	
	private float m_joystickRadius;
	private float m_joystickRadiusSquared;
	
	public void Initialize() {
		m_joystickRect = new Rect(centrePos.x-m_joystickBg.width/2, centrePos.y+m_joystickBg.height/2, m_joystickBg.width, m_joystickBg.height);
		m_handleRect = new Rect(centrePos.x-m_joystickHandle.width/2, centrePos.y-m_joystickHandle.height/2, m_joystickHandle.width, m_joystickHandle.height);
		
		// GUI space has its origin at the top-left, so the top edge is Screen.height minus the
		// rect's upper y in touch space.
		m_joystickUIRect = new Rect(centrePos.x-m_joystickBg.width/2, (Screen.height - (centrePos.y+m_joystickBg.height/2)), m_joystickBg.width, m_joystickBg.height);
		m_handleUIRect = new Rect(centrePos.x-m_joystickHandle.width/2, (Screen.height - (centrePos.y+m_joystickHandle.height/2)), m_joystickHandle.width, m_joystickHandle.height);;
		
		m_handlePos = centrePos;
		
		Debug.Log("Rect :"+m_handleRect);
		Debug.Log("x min : "+m_handleRect.xMin +" - "+ m_handleRect.xMax);
		Debug.Log("y min : "+m_handleRect.yMin +" - "+ m_handleRect.yMax);
			
		// The squared radius lets the move test compare against sqrMagnitude without a square
		// root.
		m_joystickRadius = m_joystickBg.width/2f;
		m_joystickRadiusSquared = m_joystickRadius * m_joystickRadius;
		
	}

	public bool HandleTouch(Touch touch) {
		if(touch.phase == TouchPhase.Began){						
			// While a finger holds the joystick, a Began from another finger returns false, so the
			// caller can offer it to other controls.
			if(joystickActive){
				if(touch.fingerId == m_fingerId){
					return true;
				}				
				return false;
			}
			if(isInsideBounds(touch.position)){				
				joystickActive = true;
				m_fingerId = touch.fingerId;													
				return true;
			}			
		}else if(touch.phase == TouchPhase.Moved){
			if(joystickActive && m_fingerId == touch.fingerId){									
				Vector2 dir = touch.position - centrePos;
				Vector2 dir1 = Vector2.zero;
				// Inside the radius the output scales linearly and the handle follows the finger:
				// with radius 64, a touch 32 right of centre gives (0.5,0). Outside, the output is
				// unit length and the handle is pinned to the rim: 128 right gives (1,0), with the
				// handle at centre+64.
				if(dir.sqrMagnitude < m_joystickRadiusSquared){					
					dir1 = dir/m_joystickRadius;					
					m_handlePos = touch.position;
				}else{					
					dir1 = dir.normalized;				
					m_handlePos = centrePos + dir1 * m_joystickRadius;
				}
				Debug.Log("Direction Vec : "+dir1);
				InputTps.SetMoveDirection(new Vector3(dir1.x,dir1.y,0));
				return true;						
			}			
		}else if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended){
			if(joystickActive && m_fingerId == touch.fingerId){							
								
				m_handlePos = centrePos;
				InputTps.SetMoveDirection(Vector3.zero);
				joystickActive = false;
				m_fingerId = -1;
				return true;								
			}			
		}
		return false;
	}
	
	private bool isInsideBounds(Vector2 touchPos){
		// The rect moves with the handle in OnInputUpdate, so a new touch must land on the
		// handle's current place, which is the centre after a release.
		return m_handleRect.Contains(touchPos);
	}
	
	public void OnInputUpdate() {
		
		m_handleRect.x = m_handlePos.x - m_joystickHandle.width/2;
		m_handleRect.y = m_handlePos.y - m_joystickHandle.height/2;
		
		m_handleUIRect.x = m_handleRect.x;
		m_handleUIRect.y = Screen.height - m_handlePos.y - m_joystickHandle.height/2;
	}
	
	public void OnGUI() {
		GUI.DrawTexture(m_joystickUIRect, m_joystickBg);
		if(joystickActive){
			GUI.DrawTexture(m_handleUIRect, m_joystickHandleOn);
		}else{
			GUI.DrawTexture(m_handleUIRect, m_joystickHandle);	
		}
		
	}

}
