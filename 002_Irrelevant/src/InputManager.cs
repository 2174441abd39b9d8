/*
 * Abstract interface for input sources, through which named buttons and joysticks are queried or
 * set. Enabled is virtual and starts false until a subclass sets it; Pause is a plain flag.
 */
using UnityEngine;

public abstract class InputManager : MonoBehaviour
{    
	#region Public Members
	
	public abstract void Initialize();
	
	// named button interface
	public abstract bool getButton (GameButton buttonName);
	public abstract bool getButtonDown (GameButton buttonName);
	public abstract bool getButtonUp (GameButton buttonName);
	public abstract Vector2 getAxis(GameJoystick axisName);
	public abstract bool setButtonState(GameButton buttonName, bool state);
	public abstract bool setAxisState(GameJoystick joystickName, bool state);
	
	#endregion
	
	#region Properties
	
	public virtual bool Enabled { get; set; }
	public bool Pause { get; set; }
	
	#endregion
	
}
