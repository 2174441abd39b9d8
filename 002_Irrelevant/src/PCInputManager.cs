/*
 * Maps the game's abstract axes and buttons onto Unity's keyboard and mouse input for the PC build
 * of InputManager. Each query first checks Enabled, then switches on the requested enum value and
 * reads a named Unity axis, a named button or a fixed key. Values with no case fall through to a
 * zero vector or false. getButton, getButtonDown and getButtonUp share one mapping but call the
 * held, pressed-this-frame and released-this-frame form of each Unity call. The two state setters
 * do nothing here.
 */
using UnityEngine;

/// <summary>
/// Implementation of InputManager for PC
/// </summary>
public class PCInputManager : InputManager {
    /// <summary>
    /// Only turns the manager on; keyboard and mouse need nothing bound or allocated.
    /// </summary>
    public override void Initialize ()
	{
		Enabled = true;
	}
	
	public override Vector2 getAxis(GameJoystick axisName)
	{
		Vector2 ret = Vector2.zero;
		
		// While disabled, every axis reads as zero, so callers need no separate check.
		if(!Enabled) return ret;
		
		switch(axisName)
		{
			// Movement and Steering read the same two axes, so on PC both report an identical
			// vector.
			case GameJoystick.Movement :
				ret.x = Input.GetAxis("Horizontal");
				ret.y = Input.GetAxis("Vertical");
				break;
			case GameJoystick.Steering :
				ret.x = Input.GetAxis("Horizontal");
				ret.y = Input.GetAxis("Vertical");
				break;
			// Mouse X and Mouse Y give the mouse's motion for the frame, not its screen position.
			case GameJoystick.Camera :
				ret.x = Input.GetAxis("Mouse X");
				ret.y = Input.GetAxis("Mouse Y");
				break;
		}
		
		return ret;
	}
	
	public override bool getButton(GameButton buttonName)
	{
		bool ret = false;
		
		if(!Enabled) return ret;
		switch(buttonName)
		{
			case GameButton.Fire1 :
				ret = Input.GetButton("Fire1");
				break;
			case GameButton.Pause :
				ret = Input.GetKey(KeyCode.P);
				break;
			case GameButton.Jump :
				ret = Input.GetButton("Jump");
				break;
			case GameButton.Crouch :
				ret = Input.GetKey(KeyCode.C);
				break;
			case GameButton.Turret :
				ret = Input.GetKey(KeyCode.Z);
				break;
			case GameButton.WeaponToggle :
				ret = Input.GetKey(KeyCode.T);
				break;
			// Accel and Reverse split the sign of the Vertical axis into two buttons. Pressing
			// down gives -1, so Reverse is true and Accel false; at rest the axis is 0 and both
			// are false.
			case GameButton.Accel :
				ret = (Input.GetAxis("Vertical") > 0);
				break;
			case GameButton.Reverse :
				ret = (Input.GetAxis("Vertical") < 0);
				break;
			case GameButton.Horn :
				ret = Input.GetKey(KeyCode.H);
				break;
			case GameButton.Reset :
				ret = Input.GetKey(KeyCode.Return);
				break;
		}
		return ret;
	}
	
	public override bool getButtonDown(GameButton buttonName)
	{
		bool ret = false;
		
		if(!Enabled) return ret;
		
		switch(buttonName)
		{
			case GameButton.Fire1 :
				ret = Input.GetButtonDown("Fire1");
				break;
			case GameButton.Pause :
				ret = Input.GetKeyDown(KeyCode.P);
				break;
			case GameButton.Jump :
				ret = Input.GetButtonDown("Jump");
				break;
			case GameButton.Crouch :
				ret = Input.GetKeyDown(KeyCode.C);
				break;
			case GameButton.Turret :
				ret = Input.GetKeyDown(KeyCode.Z);
				break;
			case GameButton.WeaponToggle :
				ret = Input.GetKeyDown(KeyCode.T);
				break;
			case GameButton.Accel :
				ret = (Input.GetAxis("Vertical") > 0);
				break;
			case GameButton.Reverse :
				ret = (Input.GetAxis("Vertical") < 0);
				break;
			case GameButton.Horn :
				ret = Input.GetKeyDown(KeyCode.H);
				break;
			// Reset uses GetKeyDown, so this returns true only on the first frame Return is held.
			case GameButton.Reset :
				ret = Input.GetKeyDown(KeyCode.Return);
				break;
		}
		return ret;
	}
	
	public override bool getButtonUp(GameButton buttonName)
	{
		bool ret = false;
		
		if(!Enabled) return ret;
		switch(buttonName)
		{
			case GameButton.Fire1 :
				ret = Input.GetButtonUp("Fire1");
				break;
			case GameButton.Pause :
				ret = Input.GetKeyUp(KeyCode.P);
				break;
			case GameButton.Jump :
				ret = Input.GetButtonUp("Jump");
				break;
			case GameButton.Crouch :
				ret = Input.GetKeyUp(KeyCode.C);
				break;
			case GameButton.Turret :
				ret = Input.GetKeyUp(KeyCode.Z);
				break;
			case GameButton.WeaponToggle :
				ret = Input.GetKeyUp(KeyCode.T);
				break;
			case GameButton.Accel :
				ret = (Input.GetAxis("Vertical") > 0);
				break;
			case GameButton.Reverse :
				ret = (Input.GetAxis("Vertical") < 0);
				break;
			case GameButton.Horn :
				ret = Input.GetKeyUp(KeyCode.H);
				break;
			// Reset reports the frame Return is released.
			case GameButton.Reset :
				ret = Input.GetKeyUp(KeyCode.Return);
				break;
		}
		return ret;
	}
	
	public override bool setButtonState(GameButton buttonName, bool state)
	{
		// No key can be switched on or off on its own here, so this always returns false.
		return false;
	}
	
	public override bool setAxisState(GameJoystick joystickName, bool state)
	{
		return false;
	}
}
