/*
 * A touch button owns one finger from a Began inside its hit rect until that finger ends. It
 * exposes a held flag plus one-frame down and up flags. Initialize scales the serialized position
 * and size by a factor, then builds a hit rect in touch space and a drawing rect in GUI space. x
 * is measured from the right edge when right-aligned, and the height alignment picks which rect
 * flips y. Callers read the flags after HandleTouch and before OnInputUpdate clears the edges.
 * HandleTouch's return says whether the touch was consumed.
 */
using UnityEngine;

[System.Serializable()]
public class inputButton {

	public Texture2D m_textureOff;
	public Texture2D m_textureOn;
	public Vector2 m_centrePosition;
	/// <summary>
	/// An explicit hit size; zero means the scaled texture size is used instead.
	/// </summary>
	public Vector2 m_bounds;	
	public AlignWidth m_alignWidth;
	public AlignHeight m_alignHeight;
	private Rect m_buttonBounds;
	private Rect m_textureBounds;
	
	private int m_touchId = -1;
	
	/// <summary>
	/// m_touchUp and m_touchDown are edges that last until the next OnInputUpdate, and m_touch
	/// stays true while the finger is down.
	/// </summary>
	private bool m_touchUp;
	private bool m_touchDown;
	private bool m_touch;
	
	private bool m_showTexture;
	
	public bool GetButtonDown{
		get{ return m_touchDown; }
	}
	
	public bool GetButtonUp{
		get{ return m_touchUp; }
	}
	
	public bool GetButton{
		get{ return m_touch; }
	}
	
	public bool m_isEnabled;
	/// <summary>
	/// When true, HandleTouch still updates its state but returns false, so the caller passes the
	/// touch on.
	/// </summary>
	public bool m_passEvents;
	
	public void Initialize(float a_scaleFactor){
				
		m_touchId = -1;
		float tmpWidth = 0;
		float tmpHeight = 0;
		
		// With no on texture, the pressed state draws the off texture; with neither, m_showTexture
		// stays false and OnGUI draws nothing.
		if(m_textureOn==null)
			m_textureOn = m_textureOff;		
		
		if(m_textureOff == null && m_textureOn == null){
			m_showTexture = false;			
		}else{			
			m_showTexture = true;
			// Example: a 128-pixel texture with factor 2 gives a 64-unit size.
			tmpWidth = (m_textureOn.width/a_scaleFactor);
			tmpHeight = (m_textureOn.height/a_scaleFactor);			
		}
		
		// The serialized fields are divided in place, so a second Initialize call divides them
		// again.
		m_centrePosition.x/=a_scaleFactor;
		m_centrePosition.y/=a_scaleFactor;
		
		m_bounds.x/=a_scaleFactor;
		m_bounds.y/=a_scaleFactor;
				
		// With bottom alignment the centre y counts up from the bottom, which is touch space. The
		// hit rect uses y directly and the GUI rect flips it: with Screen.height 480, centre y 50
		// and height 40, the hit rect spans 30..70 and the GUI rect starts at 410.
		if(m_alignWidth != AlignWidth.Right){
			if(m_alignHeight == AlignHeight.Bottom){
				
				if(m_bounds != Vector2.zero){					
					m_buttonBounds = new Rect(m_centrePosition.x-m_bounds.x/2,  (m_centrePosition.y-m_bounds.y/2),  m_bounds.x, m_bounds.y);
					m_textureBounds = new Rect(m_centrePosition.x-m_bounds.x/2,  (Screen.height - (m_centrePosition.y+m_bounds.y/2)),  m_bounds.x, m_bounds.y);
				}else if(m_showTexture){
					m_buttonBounds = new Rect(m_centrePosition.x-tmpWidth/2, (m_centrePosition.y-tmpHeight/2),  tmpWidth, tmpHeight);
					m_textureBounds = new Rect(m_centrePosition.x-tmpWidth/2, (Screen.height - (m_centrePosition.y+tmpHeight/2)),  tmpWidth, tmpHeight);
				}						
			}else{
				
				// With top alignment the centre y counts down from the top, so the flip moves to
				// the hit rect and the GUI rect uses y directly.
				if(m_bounds != Vector2.zero){
					m_buttonBounds = new Rect(m_centrePosition.x-m_bounds.x/2, (Screen.height - (m_centrePosition.y+m_bounds.y/2)),  m_bounds.x, m_bounds.y);
					m_textureBounds = new Rect(m_centrePosition.x-m_bounds.x/2, (m_centrePosition.y-m_bounds.y/2),  m_bounds.x, m_bounds.y);
				}else if(m_showTexture){
					m_buttonBounds = new Rect(m_centrePosition.x-tmpWidth/2, (Screen.height - (m_centrePosition.y+tmpHeight/2)),  tmpWidth, tmpHeight);
					m_textureBounds = new Rect(m_centrePosition.x-tmpWidth/2, (m_centrePosition.y-tmpHeight/2),  tmpWidth, tmpHeight);
				}												
			}
		}else{
			// Right alignment makes centre x a distance from the right edge: with Screen.width
			// 800, centre x 60 and width 40, the rect spans 720..760.
			if(m_alignHeight == AlignHeight.Bottom){				
				if(m_bounds != Vector2.zero){
					m_buttonBounds = new Rect((Screen.width - (m_centrePosition.x+m_bounds.x/2)),  (m_centrePosition.y-m_bounds.y/2),  m_bounds.x, m_bounds.y);
					m_textureBounds = new Rect((Screen.width - (m_centrePosition.x+m_bounds.x/2)),  (Screen.height - (m_centrePosition.y+m_bounds.y/2)),  m_bounds.x, m_bounds.y);
				}else{
					m_buttonBounds = new Rect((Screen.width - (m_centrePosition.x+tmpWidth/2)), (m_centrePosition.y-tmpHeight/2),  tmpWidth, tmpHeight);
					m_textureBounds = new Rect((Screen.width - (m_centrePosition.x+tmpWidth/2)), (Screen.height - (m_centrePosition.y+tmpHeight/2)),  tmpWidth, tmpHeight);
				}				
			}else{
				if(m_bounds != Vector2.zero){
					m_buttonBounds = new Rect((Screen.width - (m_centrePosition.x+m_bounds.x/2)), (Screen.height - (m_centrePosition.y+m_bounds.y/2)),  m_bounds.x, m_bounds.y);
					m_textureBounds = new Rect((Screen.width - (m_centrePosition.x+m_bounds.x/2)), (m_centrePosition.y-m_bounds.y/2),  m_bounds.x, m_bounds.y);
				}else{
					m_buttonBounds = new Rect((Screen.width - (m_centrePosition.x+tmpWidth/2)), (Screen.height - (m_centrePosition.y+tmpHeight/2)),  tmpWidth, tmpHeight);
					m_textureBounds = new Rect((Screen.width - (m_centrePosition.x+tmpWidth/2)), (m_centrePosition.y-tmpHeight/2),  tmpWidth, tmpHeight);
				}				
			}
		}
		
	}
	
	public bool HandleTouch(Touch touch) {
		
		if(touch.phase == TouchPhase.Began){
			// Only a Began inside the hit rect claims the finger; after that the finger stays
			// owned even if it slides out.
			if(m_buttonBounds.Contains(touch.position)){
				m_touchDown = true;
				m_touch = true;
				m_touchId = touch.fingerId;														
				return !m_passEvents;
			}			
		}else if(touch.phase == TouchPhase.Stationary){
			if(m_touchId == touch.fingerId){
				return !m_passEvents;
			}			
		}else if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended){
			// Release raises the up edge wherever the finger is, as long as it is the owning
			// finger.
			if(m_touchId == touch.fingerId){
				m_touch = false;
				m_touchUp = true;
				m_touchId = -1;
				return !m_passEvents;										
			}
		}else if(touch.phase == TouchPhase.Moved){
			if(m_touchId == touch.fingerId){								
				return !m_passEvents;
			}
		}
		return false;
	}
	
	public void OnInputUpdate() {
		// Clears the one-frame edges, so each press and release reads true for a single update.
		m_touchUp = false;
		m_touchDown = false;
	}
	
	public void OnGUI() {
		
		if(!m_showTexture)
			return;
		
		if(m_touch){			
			GUI.DrawTexture(m_textureBounds, m_textureOn);
		}else{
			GUI.DrawTexture(m_textureBounds, m_textureOff);
		}
	}	
	
	/// <summary>
	/// false clears every flag but keeps m_touchId, so a later end of that finger still raises
	/// m_touchUp; true changes nothing.
	/// </summary>
	public virtual void setState(bool a_state){
		if(!a_state){
			m_touch = false;
			m_touchUp = false;
			m_touchDown = false;
		}
	}

}
