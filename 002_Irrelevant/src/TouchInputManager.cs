using UnityEngine;
using System;

/// <summary>
/// Named buton class. For unity editor purpose.
/// </summary>
[System.Serializable]
public class NamedInputButton
{
	public GameButton buttonName;
	public inputButton button;
}

/// <summary>
/// Named joystick class. For unity editor purpose.
/// </summary>
[System.Serializable]
public class NamedInputJoystick
{
	public GameJoystick joystickName;
	public inputJoystick joystick;	
}

/// <summary>
/// Touch input manager. Used to support touch input.
/// </summary>
[System.Serializable]
public class TouchInputManager : InputManager {
	
	public NamedInputButton[] m_staticInputButtons;
	public NamedInputJoystick[] m_staticInputJoysticks;
	
	protected inputButton[] m_inputButtons;
	protected inputJoystick[] m_inputJoysticks;
	
	protected float m_scaleFactor = 1f;
	
	protected Touch touch;
	private bool inputCaptured;
	
	private int length;
	private float alphaVal;
	
	private GameManager m_gameManager;
	
	/// <summary>
	/// Setting this also sets the state of every listed control, so they are shown or hidden
	/// together with the manager.
	/// </summary>
	public override bool Enabled {
		get {
			return base.Enabled;
		}
		set {
			setState(value);
			base.Enabled = value;
		}
	}
	
	
	/// <summary>
	/// Caches the game manager for the pause checks in Update and DrawGUI, so
	/// GameManager.gameManager must exist by now.
	/// </summary>
	public virtual void Awake()
	{
		m_gameManager = GameManager.gameManager;
	}
	
	/// <summary>
	/// Do initial startup jobs here. Called after Awake()
	/// </summary>
	public override void Initialize ()
	{
		// Lookup tables are indexed by enum value, one slot per member. A name with no control
		// keeps null and reads as idle; with a duplicate name the last entry wins.
		m_inputButtons = new inputButton[Enum.GetValues(typeof(GameButton)).Length];
		m_inputJoysticks = new inputJoystick[Enum.GetValues(typeof(GameJoystick)).Length];
		m_scaleFactor = GameManager.guiManager.UI_SCALE;
		foreach(NamedInputButton namedButton in m_staticInputButtons)
		{
			m_inputButtons[(int)namedButton.buttonName] = namedButton.button;
		}
		
		foreach(NamedInputJoystick namedJoystick in m_staticInputJoysticks)
		{	
			m_inputJoysticks[(int)namedJoystick.joystickName] = namedJoystick.joystick;
		}
		
		// Controls are initialized only after both tables are filled. Initialize must run after
		// Awake, because subclasses append their joysticks there.
		foreach(NamedInputButton namedButton in m_staticInputButtons)
		{
			namedButton.button.Initialize(m_scaleFactor);
		}
		
		foreach(NamedInputJoystick namedJoystick in m_staticInputJoysticks)
		{	
			namedJoystick.joystick.Initialize(m_scaleFactor);
		}

        alphaVal = 0;
		// Subscribes on every call, so calling Initialize twice draws the controls twice per GUI
		// pass.
		GameManager.guiManager.DrawGUI += DrawGUI;
		// The setter pushes the state to every control, so all of them start enabled.
		Enabled = true;
	}
	
	/// <summary>
	/// unity Update function
	/// </summary>
	private void Update()
	{
		if(!Enabled || m_gameManager.isPause) return;
		
		length = m_staticInputButtons.Length;
		
		for(int i = 0; i < length; i++)
		{
			if(m_staticInputButtons[i].button.m_isEnabled)
			{
				m_staticInputButtons[i].button.OnInputUpdate();
			}
		}
		
		length = m_staticInputJoysticks.Length;
		
		for(int i = 0; i < length; i++)
		{
			if(m_staticInputJoysticks[i].joystick.m_isEnabled)
			{
				m_staticInputJoysticks[i].joystick.OnInputUpdate();
			}
		}
		
		int touchCount = Input.touchCount;
		
		// Each touch is handed to at most one control. Buttons are tried first and the first that
		// accepts it stops the search, so a button over a joystick wins.
		for(int i =0; i < touchCount; i++)
		{
			touch = Input.GetTouch(i);
			inputCaptured = false;
			
			length = m_staticInputButtons.Length;
			
			for(int j = 0; j < length; j++)
			{
				if(m_staticInputButtons[j].button.m_isEnabled && m_staticInputButtons[j].button.HandleTouch(touch))
				{
					inputCaptured = true;
					break;
				}
			}
			
			if(!inputCaptured)
			{
				length = m_staticInputJoysticks.Length;
			
				for(int j = 0; j < length; j++)
				{
					if(m_staticInputJoysticks[j].joystick.m_isEnabled && m_staticInputJoysticks[j].joystick.HandleTouch(touch))
					{
						break;
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Drawn through the GUI manager's DrawGUI event rather than Unity's OnGUI, and skipped while
	/// paused or disabled.
	/// </summary>
	private void DrawGUI(Event evt)
	{
		if(!Enabled || m_gameManager.isPause) return;
		
		length = m_staticInputButtons.Length;
		
		for(int i = 0; i < length; i++)
		{
			if(m_staticInputButtons[i].button.m_isEnabled)
			{
				m_staticInputButtons[i].button.OnGUI();
			}
		}
		
		length = m_staticInputJoysticks.Length;
		
		for(int i = 0; i < length; i++)
		{
			if(m_staticInputJoysticks[i].joystick.m_isEnabled)
			{
				m_staticInputJoysticks[i].joystick.OnGUI();
			}
		}
	}

	/// <summary>
	/// This touches every listed control but leaves m_isEnabled alone, so a control turned off with
	/// setButtonState stays skipped by Update.
	/// </summary>
	private void setState(bool a_state)
	{
		int length = m_staticInputButtons.Length;
		
		for(int i = 0 ; i < length; i++)
		{
			m_staticInputButtons[i].button.setState(a_state);
		}
		
		length = m_staticInputJoysticks.Length;
		
		for(int i = 0 ; i < length; i++)
		{
			m_staticInputJoysticks[i].joystick.setState(a_state);
		}
	}
	
	#region INPUT MANAGER IMPLEMENTATION
	
	/// <summary>
	/// Get joystick axis
	/// </summary>
	/// <param name="axisName">
	/// The unique axis name<see cref="GameJoystick"/>
	/// </param>
	/// <returns>
	/// Vector2 of joystick axis
	/// </returns>
	public override Vector2 getAxis(GameJoystick axisName)
	{
		// An undefined enum value cast to int falls outside the array and throws
		// IndexOutOfRangeException.
		inputJoystick j = m_inputJoysticks[(int)axisName];
		
		if(j != null)
		{
			return j.getAxis();
		}
		
		return Vector2.zero;
	}
	
	/// <summary>
	/// returns the state of button. Basically checks if button is pressed or not.
	/// </summary>
	/// <param name="buttonName">
	/// unique buttonName<see cref="GameButton"/>
	/// </param>
	/// <returns>
	/// boolean value
	/// </returns>
	public override bool getButton(GameButton buttonName)
	{
		inputButton b = m_inputButtons[(int)buttonName];
		
		if(b != null)
		{
			return b.GetButton;
		}
		
		return false; 
	}
	
	/// <summary>
	/// returns the state of button. Basically checks if button is pressed or not.
	/// 
	/// If button is pressed, returns true for initial frame pressed.
	/// </summary>
	/// <param name="buttonName">
	/// unique buttonName<see cref="GameButton"/>
	/// </param>
	/// <returns>
	/// boolean value
	/// </returns>
	public override bool getButtonDown(GameButton buttonName)
	{
		inputButton b = m_inputButtons[(int)buttonName];
		if(b != null)
		{
			return b.GetButtonDown;
		}
		
		return false; 
	}
	
	/// <summary>
	/// returns the state of button. Basically checks if button is pressed or not.
	/// 
	/// If button is released returns true for initial frame released.
	/// </summary>
	/// <param name="buttonName">
	/// unique buttonName<see cref="GameButton"/>
	/// </param>
	/// <returns>
	/// boolean value
	/// </returns>
	public override bool getButtonUp(GameButton buttonName)
	{
		inputButton b = m_inputButtons[(int)buttonName];
		
		if(b != null)
		{
			return b.GetButtonUp;
		}
		
		return false; 
	}
	
	
	/// <summary>
	/// Sets the state of the button
	/// </summary>
	/// <param name="buttonName">
	/// Button name<see cref="GameButton"/>
	/// </param>
	/// <param name="state">
	/// desired state<see cref="System.Boolean"/>
	/// </param>
	public override bool setButtonState(GameButton buttonName, bool state)
	{
		// This changes both the control's state and m_isEnabled, which is the flag Update and
		// DrawGUI check. It returns false when no control is mapped to the name.
		inputButton b = m_inputButtons[(int)buttonName];
		
		if(b != null)
		{
			b.setState(state);
			b.m_isEnabled = state;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Sets the state of the joystick
	/// </summary>
	/// <param name="joystickName">
	/// Joystick name<see cref="GameJoystick"/>
	/// </param>
	/// <param name="state">
	/// desired state<see cref="System.Boolean"/>
	/// </param>
	public override bool setAxisState(GameJoystick joystickName, bool state)
	{
		inputJoystick j = m_inputJoysticks[(int)joystickName];
		
		if(j != null)
		{
			j.setState(state);
			j.m_isEnabled = state;
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Controls are switched off when the app goes to the background, so a held touch does not stay
	/// pressed. Resuming does not switch them back on.
	/// </summary>
	private void OnApplicationPause(bool a_pause)
	{
		if(a_pause)
		{
			setState(false);
		}
	}
	
	#endregion
	
	
}
