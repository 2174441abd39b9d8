/*
 * Reads multi-touch for a third-person shooter and writes the results to the static InputTps
 * state. On each fixed step, every touch is offered first to the joystick and then to the button
 * component. Touches neither of them claims are matched by phase and finger id against shoot,
 * jump, weapon and pause zones. A leftover touch outside the bottom-left corner becomes a
 * camera-rotate drag. After the loop, both components update, InputTps.Update runs, and debug text
 * is appended. OnGUI draws the joystick and picks button textures from the held flags.
 */
using UnityEngine;
using System;


/// <summary>
/// Plain holder for a minimum and maximum corner, filled in Start from the gui texture's inset.
/// </summary>
public class Boundary {
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}

public class iosInputShootingNew : MonoBehaviour
{

    private bool	        leftStickDown	         = false;
    private bool	        rightStickDown           = false;
	private bool			rightStickDownshoot		 = false;
	private bool			rightStickDownjump		 = false;
	private bool			rightStickDownweapon	 = false;
	private bool			leftStickDownpause		 = false;
	private bool			crouchStickDown			 = false;
	
	
	
    public Rect		        leftStickBounds		    ;
    public Vector2	        leftStickCenter		    ;
	private Rect			rightStickDownshootBounds;
    private Vector2	        rightStickDownshootCenter;
    private Rect	        rightStickDownjumpBounds;
    private Vector2	        rightStickDownjumpCenter;
    private Rect	        rightStickDownweaponBounds;
    private Vector2	        rightStickDownweaponCenter;
    private Rect	        leftStickDownpauseBounds;
    private Vector2	        leftStickDownpauseCenter;
	private Rect	        crouchStickBounds;
    private bool            isCrouched 				 = false;
	public Texture2D		CrouchTextureOnDown;
	public Texture2D		CrouchTextureOnUp;
	public GUITexture 		crouchTexture;
    private bool            isShooting 				 = false;
	public Texture2D		ShootingTextureOnDown;
	public Texture2D		ShootingTextureOnUp;
	public GUITexture 		ShootingTexture;
    private bool            isJumping 				 = false;
	public Texture2D		JumpingTextureOnDown;
	public Texture2D		JumpingTextureOnUp;
	public GUITexture 		JumpingTexture;
	private bool 			isPaused 				 = false;
	public Texture2D		PausedTextureOnDown;
	public Texture2D		PausedTextureOnUp;
	public GUITexture 		PausedTexture;


    private int             touchZoneWidth          = 120;
    private int             touchZoneHeight         = 120;
    
    private int             leftStickTouchId         = -1;
    private int             rightStickTouchId        = -1;
    
	private int			    rightStickDownshootTouchId  = -1;
	private int			    rightStickDownjumpTouchId   = -1;
	private int			    rightStickDownweaponTouchId = -1;
	private int			    leftStickDownpauseTouchId   = -1;
	private int			    crouchStickTouchId   		= -1;
    
	public Vector2 deadZone = Vector2.zero;
	Boundary guiBoundary = new Boundary();
	public Touch touch;
	public GUITexture gui;
	public GUITexture guiOuter;
	private Rect defaultRect = new Rect();
	Vector2 guiTouchOffset = new Vector2();
	Vector2 guiCentre = new Vector2();
	public inputJoystick inputJoystick;
	public inputButton InputButton;


    void Start()
    {
		//initialise input bounds
        leftStickBounds                     = new Rect(0, 0, touchZoneWidth, touchZoneHeight);
		leftStickCenter                     = new Vector2(touchZoneWidth * 0.5f, touchZoneHeight * 0.5f);
		
        // On a 1024x768 screen in touch coordinates, shoot covers x 864 to 984 and y 20 to 140.
        // Jump sits above it at y 160 to 280. The weapon zone is 128 pixels square at x 834 and y
        // 640, reaching the top edge. Pause is 64 pixels square at x 10 and y 694.
        rightStickDownshootBounds           = new Rect(Screen.width - 160, 20, touchZoneWidth, touchZoneHeight);
        rightStickDownshootCenter           = new Vector2(touchZoneWidth * 0.5f, touchZoneHeight * 0.5f);
		
        rightStickDownjumpBounds            = new Rect(Screen.width - 160, 160, touchZoneWidth, touchZoneHeight);
        rightStickDownjumpCenter            = new Vector2(touchZoneWidth * 0.5f, touchZoneHeight * 0.5f);
		
		rightStickDownweaponBounds         = new Rect(Screen.width-190, Screen.height-128 , 128, 128);
        rightStickDownweaponCenter          = new Vector2(touchZoneWidth * 0.5f, (touchZoneHeight-32) * 0.5f);
		
        leftStickDownpauseBounds            = new Rect(10, Screen.height-74 , 64, 64);
        leftStickDownpauseCenter            = new Vector2((touchZoneWidth-62) * 0.5f, (touchZoneHeight-62) * 0.5f);
		
		// Read once from the gui texture, so later changes to its inset are not picked up.
		defaultRect = gui.pixelInset;
		
		guiTouchOffset.x = defaultRect.width * 0.5f;
		guiTouchOffset.y = defaultRect.height * 0.5f;
		
		// The boundary spans half the inset size on each side of its x and y. An inset at x 100
		// with width 80 gives min.x 60 and max.x 140. guiCentre then sits at x + 40, which is 140.
		guiBoundary.min.x = defaultRect.x - guiTouchOffset.x;
		guiBoundary.max.x = defaultRect.x + guiTouchOffset.x;
		guiBoundary.min.y = (defaultRect.y) - guiTouchOffset.y;
		guiBoundary.max.y = (defaultRect.y) + guiTouchOffset.y;

		guiCentre.x = defaultRect.x + guiTouchOffset.x;
		guiCentre.y = (defaultRect.y) + guiTouchOffset.y;
		// Both components get a scale factor of 1 and must be initialized before the first
		// FixedUpdate hands them touches.
		inputJoystick.Initialize(1);
		InputButton.Initialize(1);
	}

    void FixedUpdate()
    {
		// These two flags are cleared at the start of every fixed step. The true value set on a
		// weapon or pause release therefore lasts only until the next step.
		InputTps.toggleWeapon		= false;
		InputTps.pauseInAction 		= false;
		
	    //get total touch count on device and loop for scanning any new input.
        for (int i = Input.touchCount, currentIndex = 0; currentIndex < i; currentIndex++)
		{
		    touch = Input.GetTouch(currentIndex);
			// The joystick and the button get first claim on every touch. A touch either of them
			// accepts is not tested against the zones below.
			if(inputJoystick.HandleTouch(touch))
			{
				continue;
			}
			
			if(InputButton.HandleTouch(touch))
			{
				continue;
			}
			
            if (touch.phase == TouchPhase.Began)
            {
                if (!leftStickDown  && leftStickDown)
		            continue;
				
				// Zones are tested in this order: shoot, jump, weapon, pause. The first one
				// containing the touch claims the finger and skips the rest.
				if (!rightStickDownshoot)
				{
			        rightStickDownshoot     = IsThumbInsideBounds(touch.position, rightStickDownshootBounds);
			        if (rightStickDownshoot)
			        {
			            rightStickDownshootTouchId = touch.fingerId;
                        // Firing starts as soon as the finger lands on the shoot zone, not on a
                        // later phase.
                        InputTps.fireOrNotFire = true;
                        isShooting = true;
			            continue;
			        }
				}
				if (!rightStickDownjump)
				{
			        rightStickDownjump     = IsThumbInsideBounds(touch.position, rightStickDownjumpBounds);
			        if (rightStickDownjump)
			        {
			            isJumping = true;
			            rightStickDownjumpTouchId = touch.fingerId;
                        InputTps.isJumping = true;
			            continue;
			        }
				}
				
				if (!rightStickDownweapon)
				{
			        rightStickDownweapon     = IsThumbInsideBounds(touch.position, rightStickDownweaponBounds);
			        if (rightStickDownweapon)
			        {
			            rightStickDownweaponTouchId = touch.fingerId;
			            // Holding the weapon zone marks selection as in progress. The change is
			            // only signalled on release.
			            InputTps.weaponSelect = true;
	                    InputTps.weaponChange = false;
			            continue;
			        }
				}
				
				if (!leftStickDownpause) {
			        leftStickDownpause     = IsThumbInsideBounds(touch.position, leftStickDownpauseBounds);
			        if (leftStickDownpause)
			        {
			        	isPaused 				= true;
			            leftStickDownpauseTouchId 		= touch.fingerId;
			            continue;
			        }
			   	}
			   

				if (!rightStickDown) {
                    // A touch that matched no button claims the rotate role when it lies outside
                    // the bottom-left leftStickBounds square (0 to 120 on each axis). Only one
                    // finger can hold rotate at a time. A later touch while it is held is not
                    // tracked.
                    rightStickDown            = !IsThumbInsideBounds(touch.position, leftStickBounds);
                    if (rightStickDown)
                    {
                        rightStickTouchId           = touch.fingerId;
                        InputTps.rotateOrNotRotate  = true;
                    }
                    else
                    {
	                }
                }
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                if (leftStickDown && leftStickTouchId == touch.fingerId)
                {
                    
                }
                if (rightStickDownshoot && rightStickDownshootTouchId == touch.fingerId)
                {
                    isShooting = true;
                    InputTps.fireOrNotFire = true;
                }
				if (rightStickDownjump && rightStickDownjumpTouchId == touch.fingerId)
				{
					isJumping = true;
					InputTps.isJumping = true;
	                // Moving fingers on jump, pause or the rotate area pass their frame delta to
	                // InputTps.SetInput. With more than one moving finger in the same step, each
	                // later call is made after the earlier one.
	                InputTps.SetInput(touch.deltaPosition);
				}
				if (rightStickDownweapon && rightStickDownweaponTouchId == touch.fingerId)
				{
					  InputTps.weaponSelect = true;
					  InputTps.weaponChange = false;
				}
				if (leftStickDownpause && leftStickDownpauseTouchId == touch.fingerId)
				{
					isPaused = true;
					InputTps.SetInput(touch.deltaPosition);
				}
				if (rightStickDown && rightStickTouchId == touch.fingerId)
				{
					InputTps.SetInput(touch.deltaPosition);
				}
							
			}
            else if (touch.phase == TouchPhase.Stationary)
            {
                if (leftStickDown && leftStickTouchId == touch.fingerId)
                {
                }
                if (rightStickDown && rightStickTouchId == touch.fingerId)
                {
                    // A stationary finger on rotate, shoot, jump, weapon or pause sends a zero
                    // delta, so a finger that stops moving stops the rotation.
                    InputTps.SetInput(Vector2.zero);
                }
                if (rightStickDownshoot && rightStickDownshootTouchId == touch.fingerId)
                {
                    isShooting = true;
                    InputTps.SetInput(Vector2.zero);
            	}
				if (rightStickDownjump && rightStickDownjumpTouchId == touch.fingerId)
				{
					 isJumping = true;
	                InputTps.SetInput(Vector2.zero);
            	}
				if (rightStickDownweapon && rightStickDownweaponTouchId == touch.fingerId)
				{
	                InputTps.SetInput(Vector2.zero);
				}
				if (leftStickDownpause && leftStickDownpauseTouchId == touch.fingerId)
				{
					isPaused = true;
					InputTps.SetInput(Vector2.zero);
				}
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                //safety check to stop unwanted rotation movement on swipe left/right. falsify rotate anyway
                if (rightStickDown && rightStickTouchId == touch.fingerId)
                {
					// Releasing the rotate finger clears rotation and input, then frees the slot
					// with -1.
					rightStickDown 				= false;
					InputTps.rotateOrNotRotate  = false;
	                InputTps.SetInput(Vector2.zero);
	                rightStickTouchId 			= -1;
                }
                if (rightStickDownshoot && rightStickDownshootTouchId == touch.fingerId)
                {
                    isShooting = false;
                    rightStickDownshoot = false;
                    InputTps.fireOrNotFire = false;
                    InputTps.SetInput(Vector2.zero);
                    rightStickDownshootTouchId = -1;
                }
				if (rightStickDownjump && rightStickDownjumpTouchId == touch.fingerId)
				{
					isJumping 			= false;
					rightStickDownjump 	= false;
                    InputTps.isJumping = false;
	                 InputTps.SetInput(Vector2.zero);
                    rightStickDownjumpTouchId = -1;
				}
				if (rightStickDownweapon && rightStickDownweaponTouchId == touch.fingerId)
				{
					// The weapon toggle fires only when the finger lifts inside the weapon zone.
					// Sliding off before release cancels it, while weaponChange still marks the
					// selection as finished.
					if(IsThumbInsideBounds(touch.position,rightStickDownweaponBounds))
					{
                        InputTps.toggleWeapon = true;
                    }
					rightStickDownweapon 	= false;
					InputTps.weaponSelect = false;
					InputTps.weaponChange = true;
	                 InputTps.SetInput(Vector2.zero);
                    rightStickDownweaponTouchId = -1;
				}
				if (leftStickDownpause && leftStickDownpauseTouchId == touch.fingerId)
				{
					isPaused 			= false;
					leftStickDownpause 		= false;
					// A pause release raises pauseInAction for this step only, since it is cleared
					// at the top of the next FixedUpdate.
					InputTps.pauseInAction = true;
	                InputTps.SetInput(Vector2.zero);
                    leftStickDownpauseTouchId = -1;
				}
            }
		}
			
		// The components update after all touches are read, and InputTps.Update runs last, so it
		// sees every flag and input set in this step.
		inputJoystick.OnInputUpdate();
		InputButton.OnInputUpdate();
		InputTps.Update();
		// Debug text is appended after InputTps.Update, with the last touch read and two zone
		// rectangles.
		InputTps.DataString		+= "Touch : " + touch.position;
		InputTps.DataString		+= "\nCrouch rect : " + crouchStickBounds;
		InputTps.DataString		+= "\nShooting rect : " + rightStickDownshootBounds;
    }

    void OnGUI()
    {
		// The joystick draws itself before the button textures are swapped.
		this.inputJoystick.OnGUI();

    	//Toggle button texture on up and down
		if (!isCrouched) 
		{
			crouchTexture.texture = CrouchTextureOnDown;
		} 
		else 
		{
			crouchTexture.texture = CrouchTextureOnUp;
		}
		
		if (!isShooting) 
		{
			ShootingTexture.texture = ShootingTextureOnDown;
		} 
		else 
		{
			ShootingTexture.texture = ShootingTextureOnUp;
		}
		
		if (!isJumping) 
		{
			JumpingTexture.texture = JumpingTextureOnDown;
		} 
		else 
		{
			JumpingTexture.texture = JumpingTextureOnUp;
		}
	
		if (!isPaused)
		{
			PausedTexture.texture = PausedTextureOnDown;
		}
		else
		{
			PausedTexture.texture = PausedTextureOnUp;
		}
    }
    private bool IsThumbInsideBounds(Vector2 touchPosition, Rect analogBounds)
    {
        return analogBounds.Contains(touchPosition);
    }
}
