/*
 * Input source that reports no input. Axes are zero, every button query is false, and both setters
 * refuse by returning false. Initialize only marks it Enabled, so code that checks Enabled treats
 * it as live.
 */
using UnityEngine;

public class BlankInputManager : InputManager 
{	    
        
    public override void Initialize()
    {
    	
    	Enabled = true;
        
    }
    
    
    public override Vector2 getAxis(GameJoystick axisName)
    {
    	
    	Vector2 v = Vector2.zero; 
   		return v;

    }
    

 	public override bool getButton (GameButton buttonName)
    {
    	bool x = false; 
   		return x;
    }

    public override bool getButtonDown (GameButton buttonName)
    {
    	bool x = false; 
   		return x;
    }

    public override bool getButtonUp (GameButton buttonName)
    {
    	bool x = false; 		
   		return x;
    }
    
    
    public override bool setButtonState(GameButton buttonName, bool state)
    {
    	
		return false;
    }
    
    public override bool setAxisState(GameJoystick joystickName, bool state)
    {
    	return false;
    }
 }
