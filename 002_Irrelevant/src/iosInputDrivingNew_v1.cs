/*
 * Turns device tilt and multi-touch into driving input written to the static InputTpsDriving
 * state. Each frame, steering is read from the accelerometer. Each touch is then matched by its
 * phase and finger id against four on-screen zones: decelerate, accelerate, pause and horn. A zone
 * claims a finger on Began and keeps it until Ended or Canceled. After that,
 * InputTpsDriving.Update runs. OnGUI later swaps each button's texture using the held flags that
 * Update set.
 */
using UnityEngine;

public class iosInputDrivingNew_v1 : MonoBehaviour {
	private bool mHornStickDown		= false;
	private Rect mHornStickBounds;
	private bool ismHorn			= false;
	public Texture2D mHornTextureOnDown;
	public Texture2D mHornTextureOnUp;
	public GUITexture mHornTexture;
	
    private bool AccelStickDown     = false;
    public Rect AccelStickBounds;
    private bool DecelStickDown     = false;
    public Rect DecelStickBounds;
	private bool PauseStickDown 	= false;
	public Rect PauseStickBounds;
    private bool isAccel            = false;
    public Texture2D AccelTextureOnDown;
	public Texture2D AccelTextureOnUp;
	public GUITexture AccelTexture;
	private bool isDecel			= false;
	public Texture2D DecelTextureOnDown;
	public Texture2D DecelTextureOnUp;
	public GUITexture DecelTexture;
	private bool isPaused 			= false;
	public Texture2D PausedTextureOnDown;
	public Texture2D PausedTextureOnUp;
	public GUITexture PausedTexture;
    private bool mActive            = false;
    /// <summary>
    /// Identity curve from -1 to 1. Edit its keys in the inspector to reshape how tilt maps to
    /// steering.
    /// </summary>
    public AnimationCurve steeringCurve =   new AnimationCurve( new Keyframe(-1,-1),
                                                                new Keyframe(0,0),
                                                                new Keyframe(1,1));


    private int touchZoneWidth      = 200;
    private int touchZoneHeight = 120;
    private int mHornStickTouchId			= -1;
	private int AccelStickTouchId           = -1;
    private int DecelStickTouchId           = -1;
	private int PauseStickTouchId			= -1;
    private Vector2 leftStickStationary     = Vector2.zero;
    private Vector2 rightStickStationary    = Vector2.zero;
    private Vector2 lDiff                   = Vector2.zero;
    private Vector2 rDiff                   = Vector2.zero;

    public Touch touch;

	void Start () {
	    // Zones use touch coordinates, where y counts up from the bottom. On a 1024x768 screen,
	    // accelerate covers x 864 to 1064 and y 20 to 140, so part of it lies past the right edge.
	    // Decelerate covers x 20 to 220 at the bottom left. Horn starts at x 512. Pause covers y
	    // 564 to 684 near the top left. Bounds are computed once, so a later screen size change is
	    // not reflected.
	    AccelStickBounds                    = new Rect(Screen.width - 160, 20, touchZoneWidth, touchZoneHeight);
		PauseStickBounds					= new Rect(20, Screen.height - 204, touchZoneWidth, touchZoneHeight);
	    DecelStickBounds                    = new Rect(20, 20, touchZoneWidth, touchZoneHeight);
		mHornStickBounds					= new Rect(Screen.width /2, 20, touchZoneWidth, touchZoneHeight);
	}

    void handleSteering()
    {
        // The accelerometer y axis is negated before the curve. With the default identity curve, a
        // reading of 0.5 gives steering -0.5.
        InputTpsDriving.steering = steeringCurve.Evaluate(-Input.acceleration.y);
    }

	void Update () {
        handleSteering();
		// Cleared at the start of every frame, so the true value set on a pause release lasts for
		// exactly one frame.
		InputTpsDriving.PauseInAction = false;
	    //get total touch count on device and loop for scanning any new input.
	    for (int i = Input.touchCount, currentIndex = 0; currentIndex < i; currentIndex++)
		{
		    touch = Input.GetTouch(currentIndex);

            if (touch.phase == TouchPhase.Began)
            {
				// A new touch is tested against the free zones in a fixed order: decelerate,
				// accelerate, pause, horn. The first zone that contains it claims the finger, and
				// continue skips the rest. A zone already held by another finger is not tested
				// again.
				if (!DecelStickDown)
				{
					DecelStickDown     = IsThumbInsideBounds(touch.position, DecelStickBounds);
			        if (DecelStickDown)
			        {
			            isDecel = true;
			            DecelStickTouchId = touch.fingerId;
			            continue;
			        }
				}
				
				if (!AccelStickDown)
				{
			        AccelStickDown     = IsThumbInsideBounds(touch.position, AccelStickBounds);
			        if (AccelStickDown)
			        {
			            isAccel = true;
			            AccelStickTouchId = touch.fingerId;
			            continue;
			        }
				}
				
				if (!PauseStickDown) {
			        PauseStickDown     = IsThumbInsideBounds(touch.position, PauseStickBounds);
			        if (PauseStickDown)
			        {
			        	isPaused 				= true;
			            PauseStickTouchId 		= touch.fingerId;
			            continue;
			        }
			   	}
			   	
				if (!mHornStickDown) {
					mHornStickDown = IsThumbInsideBounds(touch.position, mHornStickBounds);
					if (mHornStickDown)
					{
						ismHorn = true;
						// The horn is the only zone that raises its InputTpsDriving flag at touch
						// start. For accelerate and decelerate, the pressed flag is set only when
						// the finger reports a Stationary phase.
						InputTpsDriving.mHornInAction = true;
						mHornStickTouchId = touch.fingerId;
					}
					else
					{
					}
				}
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                if (DecelStickDown && DecelStickTouchId == touch.fingerId)
                {
                    isDecel= true;
                }
                if (AccelStickDown && AccelStickTouchId == touch.fingerId)
                {
                    isAccel = true;
                }
                if (PauseStickDown && PauseStickTouchId == touch.fingerId)
                {
                    isPaused = true;
                }
				if (mHornStickDown && mHornStickTouchId == touch.fingerId)
				{
					ismHorn = true;
				}
			}
            else if (touch.phase == TouchPhase.Stationary)
            {
                if (DecelStickDown && DecelStickTouchId == touch.fingerId)
                {
                    isDecel = true;
                    // Accel and decel pressed flags are set here, on Stationary frames of the
                    // owning finger. A finger that keeps moving does not set them.
                    InputTpsDriving.isDecelPressed = true;
                }
                if (AccelStickDown && AccelStickTouchId == touch.fingerId)
                {
                    isAccel = true;
                    InputTpsDriving.isAccelPressed = true;
                }
                if (PauseStickDown && PauseStickTouchId == touch.fingerId)
                {
                    isPaused = true;
                }
				if (mHornStickDown && mHornStickTouchId == touch.fingerId)
				{
					ismHorn = true;
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (PauseStickDown && PauseStickTouchId == touch.fingerId)
                {
					// Releasing the pause zone also zeroes the accel/decel input and raises the
					// one-frame pause signal. The finger id is reset to -1 so the zone can be
					// claimed again.
					isPaused 			= false;
					PauseStickDown 		= false;
					InputTpsDriving.PauseInAction = true;
					lDiff = new Vector2(0, 0);
					InputTpsDriving.SetacceldecelInput(Vector2.zero);
                    PauseStickTouchId = -1;
                }
                if (AccelStickDown && AccelStickTouchId == touch.fingerId)
                {
                    isAccel = false;
                    AccelStickDown = false;
                    InputTpsDriving.isAccelPressed = false;
                    AccelStickTouchId = -1;
                }
                if (DecelStickDown && DecelStickTouchId == touch.fingerId)
                {
                    isDecel = false;
                    DecelStickDown = false;
                    InputTpsDriving.isDecelPressed = false;
                    DecelStickTouchId = -1;
                }
				if (mHornStickDown && mHornStickTouchId == touch.fingerId)
				{
					ismHorn = false;
					InputTpsDriving.mHornInAction = false;
					mHornStickDown = false;
					mHornStickTouchId = -1;
				}
            }
		}

	    InputTpsDriving.Update();
		// touch holds the last touch read in the loop. In a frame with no touches, it still holds
		// the touch from an earlier frame.
		InputTpsDriving.DataString		+= "Touch : " + touch.position;
	}

    void OnGUI()
    {
    	//Toggle button texture on up and down
		if (isAccel) 
		{
			AccelTexture.texture = AccelTextureOnDown;
		} 
		else 
		{
			AccelTexture.texture = AccelTextureOnUp;
		}
		
		if (isDecel) 
		{
			DecelTexture.texture = DecelTextureOnDown;
		} 
		else 
		{
			DecelTexture.texture = DecelTextureOnUp;
		}
		
		// For pause and horn the mapping is reversed: the OnDown texture shows while the button is
		// not held.
		if (!isPaused)
		{
			PausedTexture.texture = PausedTextureOnDown;
		}
		else
		{
			PausedTexture.texture = PausedTextureOnUp;
		}
		if (!ismHorn)
		{
			mHornTexture.texture = mHornTextureOnDown;
		}
		else
		{
			mHornTexture.texture = mHornTextureOnUp;
		}
    }
    
    private bool IsThumbInsideBounds(Vector2 touchPosition, Rect analogBounds)
    {
        return analogBounds.Contains(touchPosition);
    }
}
