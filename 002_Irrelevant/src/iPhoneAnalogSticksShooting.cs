/*
 * Turns each frame's touches into movement, look, fire, jump, crouch, weapon and pause values on
 * the static InputTps class, then calls InputTps.Update. Start must run first, because it builds
 * every hit rectangle from the Screen size at that moment. Each control owns at most one finger,
 * tracked by fingerId. A new touch is claimed by the first free control whose rectangle holds it,
 * and that finger's later phases update or release only that control. OnGUI draws the stick knob
 * from JoystickPosition and swaps the button images using the is* flags that Update keeps.
 */
using UnityEngine;

public class iPhoneAnalogSticksShooting : MonoBehaviour
{
    /// <summary>
    /// Each ...Down flag pairs with the ...TouchId field of the same control further down: the flag
    /// says the control owns a finger, and the id says which one. A release resets the id to -1.
    /// </summary>
    bool leftStickDown = false;
    bool rightStickDown = false;
    bool rightStickDownshoot = false;
    bool rightStickDownjump = false;
    bool rightStickDownweapon = false;
    bool leftStickDownpause = false;
    bool crouchStickDown = false;
	
    /// <summary>
    /// All rectangles are in touch coordinates, with the origin at the bottom-left. Touch positions
    /// are tested against them directly, without conversion.
    /// </summary>
    public Rect leftStickBounds;
    public Vector2 leftStickCenter;
    Rect rightStickDownshootBounds;
    Vector2 rightStickDownshootCenter;
    Rect rightStickDownjumpBounds;
    Vector2 rightStickDownjumpCenter;
    Rect rightStickDownweaponBounds;
    Vector2 rightStickDownweaponCenter;
    Rect leftStickDownpauseBounds;
    Vector2 leftStickDownpauseCenter;
	
    Rect crouchStickBounds;
    public Rect JoyStickBounds;
    public Vector2 JoystickPosition;
    public Vector2 JoyStickCentre;
    public float WidthOfJoystick;
    /// <summary>
    /// Squared distance past which the drawn knob is pulled back onto a circle of radius
    /// WidthOfJoystick; Start sets it.
    /// </summary>
    float WidthOfJoystickSqr;
	
    bool isTouched = false;
    bool isCrouched = false;
    public Texture2D CrouchTextureOnDown;
    public Texture2D CrouchTextureOnUp;
    public GUITexture crouchTexture;
	
    bool isShooting = false;
    public Texture2D ShootingTextureOnDown;
    public Texture2D ShootingTextureOnUp;
    public GUITexture ShootingTexture;
	
    bool isJumping = false;
    public Texture2D JumpingTextureOnDown;
    public Texture2D JumpingTextureOnUp;
    public GUITexture JumpingTexture;
	
    bool isPaused = false;
    public Texture2D PausedTextureOnDown;
    public Texture2D PausedTextureOnUp;
    public GUITexture PausedTexture;
	
    public Texture2D JoystickTextureOnDown;
    public Texture2D JoystickTextureOnUp;
	
    /// <summary>
    /// Base size that the stick, jump and crouch zones use directly, and that the shoot zone uses
    /// at half scale.
    /// </summary>
    int touchZoneWidth = 120;
    int touchZoneHeight = 120;
	
    int leftStickTouchId = -1;
    int rightStickTouchId = -1;
    int rightStickDownshootTouchId = -1;
    int rightStickDownjumpTouchId = -1;
    int rightStickDownweaponTouchId = -1;
    int leftStickDownpauseTouchId = -1;
    int crouchStickTouchId = -1;
    int JoyStickid = -1;
	
    /// <summary>
    /// Kept as a field, so after the loop it still holds the last touch processed, which can be one
    /// from an earlier frame when no finger is down. getJoystickPos also reads it.
    /// </summary>
    public Touch touch;

    void Start()
    {
        leftStickBounds = new Rect(0, 0, touchZoneWidth, touchZoneHeight);
        leftStickCenter = new Vector2(touchZoneWidth * 0.5f, touchZoneHeight * 0.5f);

        // Half-size zone near the bottom-right. On a 1024-pixel-wide screen this is Rect(924, 20,
        // 60, 60).
        rightStickDownshootBounds = new Rect(Screen.width - 100, 20, touchZoneWidth * 0.5f, touchZoneHeight * 0.5f);
        rightStickDownshootCenter = new Vector2(touchZoneWidth * 0.5f, touchZoneHeight * 0.5f);

        rightStickDownjumpBounds = new Rect(Screen.width - 100, 110, touchZoneWidth, touchZoneHeight);
        rightStickDownjumpCenter = new Vector2(touchZoneWidth * 0.5f, touchZoneHeight * 0.5f);

        // Measured from the top edge. On a 768-pixel-high screen the zone spans y 640 to 768.
        rightStickDownweaponBounds = new Rect(Screen.width - 190, Screen.height - 128, 128, 128);
        rightStickDownweaponCenter = new Vector2(touchZoneWidth * 0.5f	, (touchZoneHeight - 32) * 0.5f);

        leftStickDownpauseBounds = new Rect(10, Screen.height - 74, 64, 64);
        leftStickDownpauseCenter = new Vector2((touchZoneWidth - 62) * 0.5f, (touchZoneHeight - 62) * 0.5f);

        crouchStickBounds = new Rect(Screen.width - 214, 20, touchZoneWidth, touchZoneHeight);

        JoyStickBounds = new Rect(0, 0, touchZoneWidth, touchZoneHeight);
        JoyStickCentre = new Vector2(touchZoneWidth * 0.5f, touchZoneHeight * 0.5f);
        JoystickPosition = JoyStickCentre;
        WidthOfJoystick = touchZoneWidth * 0.5f;
        // 60 * 60 * 2 = 7200. That is the squared length of the diagonal of a 60-by-60 square, so
        // clamping starts at about 84.85 pixels from the centre.
        WidthOfJoystickSqr = WidthOfJoystick * WidthOfJoystick * 2;

    }

    void Update()
    {
        // These two are one-frame pulses: only a finger release sets them, and they are cleared
        // again at the start of the next Update.
        InputTps.toggleWeapon = false;
        InputTps.crouchInAction = false;
		
        for (int i = Input.touchCount, ti=0; ti<i ; ti++) {
            touch = Input.GetTouch (ti);

            // A new finger is offered to the free controls in a fixed order: stick, crouch, shoot,
            // jump, weapon, pause. The first zone that contains it claims it, and continue skips
            // the rest, so overlapping zones go to the earlier one.
            if (touch.phase == TouchPhase.Began) {
                // The stick also sets isTouched at once, so OnGUI switches to the pressed knob
                // image from the first frame.
                if (!leftStickDown) {
                    leftStickDown = IsThumbInsideBounds (touch.position, leftStickBounds);
                    if (leftStickDown) {
                        leftStickTouchId = touch.fingerId;
                        InputTps.rotateOrNotRotate = false;
                        isTouched = true;
                        JoystickPosition = getJoystickPos(touch.position);
                        continue;
                    }
                }
				
                if (!crouchStickDown) {
                    crouchStickDown = IsThumbInsideBounds (touch.position, crouchStickBounds);
					
                    if (crouchStickDown) {
                        isCrouched = true;
                        crouchStickTouchId = touch.fingerId;
                        continue;
                    }
                }
				
                if (!rightStickDownshoot) {
                    rightStickDownshoot = IsThumbInsideBounds (touch.position, rightStickDownshootBounds);
                    if (rightStickDownshoot) {
                        rightStickDownshootTouchId = touch.fingerId;
                        InputTps.fireOrNotFire = true;
                        isShooting = true;
                        continue;
                    }
                }
				
                if (!rightStickDownjump) {
                    rightStickDownjump = IsThumbInsideBounds (touch.position, rightStickDownjumpBounds);
                    if (rightStickDownjump) {
                        isJumping = true;
                        rightStickDownjumpTouchId = touch.fingerId;
                        InputTps.isJumping = true;
                        continue;
                    }
                }
				
                if (!rightStickDownweapon) {
					
                    rightStickDownweapon = IsThumbInsideBounds (touch.position, rightStickDownweaponBounds);
                    if (rightStickDownweapon) {
                        rightStickDownweaponTouchId = touch.fingerId;
                        // weaponSelect stays true while the finger is held. The release branch
                        // below flips it and raises weaponChange.
                        InputTps.weaponSelect = true;
                        InputTps.weaponChange  = false;
                        continue;
                    }
                }
				
                if (!leftStickDownpause) {
                    leftStickDownpause = IsThumbInsideBounds (touch.position, leftStickDownpauseBounds);
                    if (leftStickDownpause) {
                        isPaused = true;
                        leftStickDownpauseTouchId = touch.fingerId;
                        InputTps.pauseInAction = true;
                        continue;
                    }
                }
                // A finger that no free zone claimed becomes the look drag, as long as it lies
                // outside the stick zone. A second finger on a button that is already held lands
                // here too.
                if (!rightStickDown) {
                    rightStickDown = !IsThumbInsideBounds (touch.position, leftStickBounds);
                    if (rightStickDown) {
                        rightStickTouchId = touch.fingerId;
                        InputTps.rotateOrNotRotate = true;
                    }
                }
            }

            // A moving finger updates whichever control owns it. Every button except weapon also
            // forwards the finger's delta to SetInput, so dragging from a button can also drive
            // SetInput.
            if (touch.phase == TouchPhase.Moved) {
                if (leftStickDown && leftStickTouchId == touch.fingerId) {
                    isTouched = true;

                    // Worked example: with the centre at (60,60), a touch at (150,90) gives an
                    // offset of (90,30). The cap makes this (60,30), and dividing by 60 sends (1,
                    // 0.5) to SetMoveDirection.
                    Vector2 TouchCurrentpos = (touch.position - leftStickCenter);
                    Vector3 ToPos = new Vector3(TouchCurrentpos.x, TouchCurrentpos.y, 0);
		
                    ToPos.x = ToPos.x > WidthOfJoystick ? WidthOfJoystick : ToPos.x;
                    ToPos.y = ToPos.y > WidthOfJoystick ? WidthOfJoystick : ToPos.y;
                    ToPos /= WidthOfJoystick;
		
                    InputTps.rotateOrNotRotate = false;
                    InputTps.SetMoveDirection(ToPos);
		
                    // The same calculation as getJoystickPos, done inline. An offset of (90,0) has
                    // a squared length of 8100, which is over 7200, so the knob is drawn at (60,0)
                    // + (60,60) = (120,60).
                    if(TouchCurrentpos.sqrMagnitude > WidthOfJoystickSqr)
                    {
                        TouchCurrentpos.Normalize();
                        JoystickPosition = TouchCurrentpos * WidthOfJoystick + JoyStickCentre;
                    }
                    else
                    {
                        JoystickPosition = touch.position;
                    }
                }

                if (rightStickDownshoot && rightStickDownshootTouchId == touch.fingerId) {
                    isShooting = true;
                    InputTps.fireOrNotFire = true;
                    InputTps.SetInput (touch.deltaPosition);
                }
                if (crouchStickDown && crouchStickTouchId == touch.fingerId) {
                    isCrouched = true;
                    InputTps.SetInput (touch.deltaPosition);
                }
                if (rightStickDownjump && rightStickDownjumpTouchId == touch.fingerId) {
                    isJumping = true;
                    InputTps.isJumping = true;
                    InputTps.SetInput (touch.deltaPosition);
                }
                if (rightStickDownweapon && rightStickDownweaponTouchId == touch.fingerId) {
                    InputTps.weaponSelect = true;
                    InputTps.weaponChange = false;

                }
                if (leftStickDownpause && leftStickDownpauseTouchId == touch.fingerId) {
                    isPaused = true;
                    InputTps.pauseInAction = true;
                    InputTps.SetInput (touch.deltaPosition);
                }
                if (rightStickDown && rightStickTouchId == touch.fingerId) {
                    InputTps.SetInput (touch.deltaPosition);
                }
            }
            // A finger held still sends a zero delta, so SetInput gets no carried-over movement
            // from the previous frame.
            if (touch.phase == TouchPhase.Stationary) {
                if (leftStickDown && leftStickTouchId == touch.fingerId) {
                    JoystickPosition = getJoystickPos(touch.position);
                }
                if (rightStickDown && rightStickTouchId == touch.fingerId) {
                    InputTps.SetInput (Vector2.zero);
                }
                if (rightStickDownshoot && rightStickDownshootTouchId == touch.fingerId) {
                    isShooting = true;
                    InputTps.SetInput (Vector2.zero);
                }
                if (rightStickDownjump && rightStickDownjumpTouchId == touch.fingerId) {
                    isJumping = true;
                    InputTps.SetInput (Vector2.zero);
                }
                if (rightStickDownweapon && rightStickDownweaponTouchId == touch.fingerId) {

                    InputTps.SetInput(Vector2.zero);
					
                }
                if (leftStickDownpause && leftStickDownpauseTouchId == touch.fingerId) {
                    isPaused = true;
                    InputTps.SetInput (Vector2.zero);
                }
                if (crouchStickDown && crouchStickTouchId == touch.fingerId) {
                    isCrouched = true;
                    InputTps.SetInput (Vector2.zero);
                }
            }
            // A release clears the owning control's flag and id, so the next Began can claim that
            // control again. It also zeroes the matching InputTps values.
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                if (leftStickDown && leftStickTouchId == touch.fingerId) {
                    leftStickDown = false;
                    InputTps.SetMoveDirection(Vector3.zero);
                    isTouched = false;
                    leftStickTouchId = -1;
                    JoystickPosition = JoyStickCentre;
                }
                if (rightStickDown && rightStickTouchId == touch.fingerId) {
                    rightStickDown = false;
                    InputTps.SetInput (Vector2.zero);
                    rightStickTouchId = -1;
                }
                if (crouchStickDown && crouchStickTouchId == touch.fingerId) {
                    isCrouched = false;
                    // Crouch fires on release, not on press, as a single-frame pulse.
                    InputTps.crouchInAction = true;
                    crouchStickDown = false;
                    InputTps.SetInput (Vector2.zero);
                    crouchStickTouchId = -1;
                }
                if (rightStickDownshoot && rightStickDownshootTouchId == touch.fingerId) {
                    isShooting = false;
                    rightStickDownshoot = false;
                    InputTps.fireOrNotFire = false;
                    InputTps.SetInput (Vector2.zero);
                    rightStickDownshootTouchId = -1;
                }
                if (rightStickDownjump && rightStickDownjumpTouchId == touch.fingerId) {
                    isJumping = false;
                    rightStickDownjump = false;
                    InputTps.isJumping = false;
                    InputTps.SetInput (Vector2.zero);
                    rightStickDownjumpTouchId = -1;
                }
                if (rightStickDownweapon && rightStickDownweaponTouchId == touch.fingerId) {
                    // The weapon only toggles when the finger is lifted inside its zone. Sliding
                    // off the zone and lifting skips the toggle but still clears weaponSelect.
                    if (IsThumbInsideBounds (touch.position, rightStickDownweaponBounds)) {
                        InputTps.toggleWeapon = true;
                    }
                    rightStickDownweapon = false;
                    InputTps.weaponSelect = false;
                    InputTps.weaponChange = true;
                    InputTps.SetInput (Vector2.zero);
                    rightStickDownweaponTouchId = -1;
                }
                if (leftStickDownpause && leftStickDownpauseTouchId == touch.fingerId) {
                    isPaused = false;
                    leftStickDownpause = false;
                    InputTps.pauseInAction = false;
                    InputTps.SetInput (Vector2.zero);
                    leftStickDownpauseTouchId = -1;


                }
            }
        }
        // Runs once per frame after all touches are applied, so InputTps sees every flag for this
        // frame together.
        InputTps.Update ();
        // Debug text is appended to InputTps.DataString every frame.
        InputTps.DataString += "Touch : " + touch.position;
        InputTps.DataString += "\nCrouch rect : " + crouchStickBounds;
        InputTps.DataString += "\nShooting rect : " + rightStickDownshootBounds;
        InputTps.DataString += "\nJoystickPosition: " + JoystickPosition;
        InputTps.DataString += "\nJoystickCentre : " + JoyStickCentre;


    }

    /// <summary>
    /// Rect.Contains counts the minimum edges as inside and the maximum edges as outside.
    /// </summary>
    bool IsThumbInsideBounds (Vector2 touchPosition, Rect analogBounds)
    {
        return analogBounds.Contains (touchPosition);


    }

    void OnGUI()
    {
        if(!isTouched)
        {
            // The idle knob is 64 pixels square and centred on JoyStickCentre, with y flipped for
            // GUI space. With the centre at (60,60), it is drawn at (28, Screen.height - 92).
            GUI.DrawTexture(new Rect(JoyStickCentre.x - 32, Screen.height - JoyStickCentre.y - 32, 64, 64), JoystickTextureOnUp);
        }
        else
        {
            // A GUI rect is measured from the top-left, so the y value is flipped with
            // Screen.height. The same -32 centring used for the idle knob is applied here.
            GUI.DrawTexture(new Rect(JoystickPosition.x - 32, Screen.height - JoystickPosition.y - 32, 64, 64), JoystickTextureOnDown);
			
        }
        // For every button, the image named ...OnDown is shown while its is* flag is false, and
        // the one named ...OnUp while it is true.
        if (!isCrouched) {
            crouchTexture.texture = CrouchTextureOnDown;
        } else {
            crouchTexture.texture = CrouchTextureOnUp;
        }
        if (!isShooting) {
            ShootingTexture.texture = ShootingTextureOnDown;
        } else {
            ShootingTexture.texture = ShootingTextureOnUp;
        }
        if (!isJumping) {
            JumpingTexture.texture = JumpingTextureOnDown;
        } else {
            JumpingTexture.texture = JumpingTextureOnUp;

        }
        if (!isPaused) {
            PausedTexture.texture = PausedTextureOnDown;
        } else {
            PausedTexture.texture = PausedTextureOnUp;
        }
    }
	
    /// <summary>
    /// Returns where to draw the knob. Positions more than about 84.85 pixels from leftStickCenter
    /// are pulled back to 60 pixels from JoyStickCentre, in the same direction.
    /// </summary>
    Vector2 getJoystickPos(Vector2 touchPos)
    {

        Vector2 TouchCurrentpos = (touchPos - leftStickCenter);
        if(TouchCurrentpos.sqrMagnitude > WidthOfJoystickSqr)
        {
            TouchCurrentpos.Normalize();
            return TouchCurrentpos * WidthOfJoystick + JoyStickCentre;
        }
        // The near case returns the touch field's position, not touchPos, so callers must pass the
        // current touch's position, as Update does.
        return touch.position;
    }
	
}
