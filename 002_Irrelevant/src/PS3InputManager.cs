/*
 * Maps the game's abstract axes and buttons onto a PlayStation 3 pad read through Unity's Input
 * class. Sticks come from named axes and face and shoulder buttons from JoystickButton key codes.
 * The R2 and L2 triggers, which Unity exposes as axes, stand in for Fire1, Accel and Reverse. An
 * axis has no built-in pressed or released event, so Update keeps the current and previous trigger
 * readings. getButtonDown and getButtonUp compare that pair to find the frame a trigger crosses 0.
 */
using UnityEngine;

/// <summary>
/// Implementation of InputManager for Playstation 3
/// </summary>
public class PS3InputManager : InputManager {
	// The trigger axes as read in this frame's Update and in the frame before, so Down and Up can
	// tell the frame a trigger crosses 0.
	float m_R2, m_lastR2, m_L2, m_lastL2;

    public override void Initialize ()
	{
		Enabled = true;
	}

	/// <summary>
	/// The old readings must be copied before the new ones are read; in the other order, last and
	/// current would always match and no edge would be seen.
	/// </summary>
	void Update()
	{
		m_lastR2 = m_R2;
		m_lastL2 = m_L2;
		m_R2 = Input.GetAxis("PS3R2");
		m_L2 = Input.GetAxis("PS3L2");
	}
	
	public override Vector2 getAxis(GameJoystick axisName)
	{
		Vector2 ret = Vector2.zero;
		
		if(!Enabled) return ret;
		
		switch(axisName)
		{
			// Movement and Steering share the left stick axes, so both return the same vector.
			case GameJoystick.Movement :
				ret.x = Input.GetAxis("PS3Horizontal");
				ret.y = Input.GetAxis("PS3Vertical");
				break;
			case GameJoystick.Steering :
				ret.x = Input.GetAxis("PS3Horizontal");
				ret.y = Input.GetAxis("PS3Vertical");
				break;
			case GameJoystick.Camera :
				ret.x = Input.GetAxis("PS3RightAnalogX");
				ret.y = Input.GetAxis("PS3RightAnalogY");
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
			// Fire1 and Accel both come from R2, so one trigger pull reports both.
			case GameButton.Fire1 :
				ret = (Input.GetAxis("PS3R2") > 0);
				break;
			case GameButton.Pause :
				ret = Input.GetKey(KeyCode.JoystickButton7);
				break;
			// Jump and Turret share JoystickButton0, so one press reports both.
			case GameButton.Jump :
				ret = Input.GetKey(KeyCode.JoystickButton0);
				break;
			case GameButton.Crouch :
				ret = Input.GetKey(KeyCode.JoystickButton1);
				break;
			case GameButton.Turret :
				ret = Input.GetKey(KeyCode.JoystickButton0);
				break;
			case GameButton.WeaponToggle :
				ret = Input.GetKey(KeyCode.JoystickButton3);
				break;
			case GameButton.Accel :
				ret = (Input.GetAxis("PS3R2") > 0);
				break;
			case GameButton.Reverse :
				ret = (Input.GetAxis("PS3L2") > 0);
				break;
			case GameButton.Horn :
				ret = Input.GetKey(KeyCode.JoystickButton8);
				break;
			case GameButton.Reset :
				ret = Input.GetKey(KeyCode.JoystickButton6);
				break;
		}
		return ret;
	}
	
	/// <summary>
	/// True only on the frame the control goes down (a trigger on the frame it crosses 0).
	/// </summary>
	public override bool getButtonDown(GameButton buttonName)
	{
		bool ret = false;
		
		if(!Enabled) return ret;
		
		switch(buttonName)
		{
			// Example: R2 reads 0 last frame and 0.4 now, so this is true. The next frame it reads
			// 0.7 with 0.4 before, so it is false again.
			case GameButton.Fire1 :
				ret = (m_R2 > 0 && m_lastR2 <= 0);
				break;
			case GameButton.Pause :
				ret = Input.GetKeyDown(KeyCode.JoystickButton7);
				break;
			case GameButton.Jump :
				ret = Input.GetKeyDown(KeyCode.JoystickButton0);
				break;
			case GameButton.Crouch :
				ret = Input.GetKeyDown(KeyCode.JoystickButton1);
				break;
			case GameButton.Turret :
				ret = Input.GetKeyDown(KeyCode.JoystickButton0);
				break;
			case GameButton.WeaponToggle :
				ret = Input.GetKeyDown(KeyCode.JoystickButton3);
				break;
			case GameButton.Accel :
				ret = (m_R2 > 0 && m_lastR2 <= 0);
				break;
			case GameButton.Reverse :
				ret = (m_L2 > 0 && m_lastL2 <= 0);
				break;
			case GameButton.Horn :
				ret = Input.GetKeyDown(KeyCode.JoystickButton8);
				break;
			case GameButton.Reset :
				ret = Input.GetKeyDown(KeyCode.JoystickButton6);
				break;
		}
		return ret;
	}
	
	/// <summary>
	/// True only on the frame the control is released (a trigger on the frame it falls back to 0).
	/// </summary>
	public override bool getButtonUp(GameButton buttonName)
	{
		bool ret = false;
		
		if(!Enabled) return ret;
		switch(buttonName)
		{
			case GameButton.Fire1 :
				// Example: R2 reads 0.3 last frame and 0 now, so this is true for that one frame
				// only.
				ret = (m_R2 <= 0 && m_lastR2 > 0);
				break;
			case GameButton.Pause :
				ret = Input.GetKeyUp(KeyCode.JoystickButton7);
				break;
			case GameButton.Jump :
				ret = Input.GetKeyUp(KeyCode.JoystickButton0);
				break;
			case GameButton.Crouch :
				ret = Input.GetKeyUp(KeyCode.JoystickButton1);
				break;
			case GameButton.Turret :
				ret = Input.GetKeyUp(KeyCode.JoystickButton0);
				break;
			case GameButton.WeaponToggle :
				ret = Input.GetKeyUp(KeyCode.JoystickButton3);
				break;
			case GameButton.Accel :
				ret = (m_R2 <= 0 && m_lastR2 > 0);
				break;
			case GameButton.Reverse :
				ret = (m_L2 <= 0 && m_lastL2 > 0);
				break;
			case GameButton.Horn :
				ret = Input.GetKeyUp(KeyCode.JoystickButton8);
				break;
			case GameButton.Reset :
				ret = Input.GetKeyUp(KeyCode.JoystickButton6);
				break;
		}
		return ret;
	}

	public override bool setButtonState(GameButton buttonName, bool state)
	{
		// Buttons cannot be switched on or off one by one on this pad, so this always returns
		// false.
		return false;
	}
	
	public override bool setAxisState(GameJoystick joystickName, bool state)
	{
		return false;
	}
	
}
