/*
 * Reads touches for a driving screen and feeds steering, accelerate/decelerate, horn and brake
 * values into the static InputTpsDriving class, then calls InputTpsDriving.Update. As in the
 * shooting controls, each control owns one finger by fingerId, claimed on Began and released on
 * Ended or Canceled. The steering and pedal offsets live in fields kept between frames. After
 * release they drift back toward zero by one unit per frame, and the knob inset positions used by
 * OnGUI glide back the same way. Start must run before Update, because it sets the zone rectangles
 * and centres.
 */
using UnityEngine;

public class iPhoneSticksDriving : MonoBehaviour
{
    /// <summary>
    /// Steering is a horizontal slider. StearingStickPosition holds the knob offset clamped to
    /// ±100, with Offset.y as its y.
    /// </summary>
    bool StearingStickDown = false;
	
    public Rect StearingStickBounds;
    public Vector2 StearingStickPosition;
    public Vector2 StearingStickCentre;
    public float WidthOfStearing;
	
	
    bool isStearing = false;
    public Texture2D stearingTextureOnDown;
    public Texture2D stearingTextureOnUp;
    public Vector2 StearingOffset;
    public GUITexture StearingTexture;
	
    /// <summary>
    /// Horn and brake are plain buttons: a flag for whether a finger is down, plus an is* flag that
    /// picks their image.
    /// </summary>
    bool mHornStickDown = false;
    Rect mHornStickBounds;
    bool ismHorn = false;
    public Texture2D mHornTextureOnDown;
    public Texture2D mHornTextureOnUp;
    public GUITexture mHornTexture;
	
    bool mBrakeStickDown = false;
    Rect mBrakeStickBounds;
    bool ismBrake = false;
    public Texture2D mBrakeTextureOnDown;
    public Texture2D mBrakeTextureOnUp;
    public GUITexture mBrakeTexture;
	
    /// <summary>
    /// The accelerate/decelerate control is a vertical slider whose y offset is clamped to ±100.
    /// </summary>
    bool acceldecalStickDown = false;
    public Rect acceldecelStickBounds;
    public Vector2 acceldecelStickPosition;
    public Vector2 acceldecelStickCentre;
    public float WidthOfacceldecel;
    bool isAcceldecel = false;
	
    public Texture2D acceldecelTextureOnDown;
    public Texture2D acceldecelTextureOnUp;
    public Vector2 acceldecelOffset;
    public GUITexture acceldecelTexture;
	
    public Vector2 Offset;
    /// <summary>
    /// Last offsets of the steering and pedal fingers from their centres. They persist after
    /// release so the post-loop code can wind them down.
    /// </summary>
    Vector2 lDiff;
    Vector2 rDiff;
    /// <summary>
    /// Pixel insets that OnGUI uses for the idle knobs. Release sets them, and they then ease back
    /// toward the centres one pixel per frame.
    /// </summary>
    Vector2 templDiff;
    Vector2 temprDiff;
    Vector2 innerBounds;
	
    bool mActive = false;
    /// <summary>
    /// Integer fields, so touchZoneWidth / 2 and touchZoneHeight / 2 below are integer divisions:
    /// 100 and 15.
    /// </summary>
    int touchZoneWidth = 200;
    int touchZoneHeight = 30;
	
    int StearingStickId = -1;
    int mHornStickTouchId = -1;
    int mBrakeStickTouchId = -1;
    int acceldecelStickId = -1;
	
    public Touch touch;

    void Start()
    {
        Offset = new Vector2(20, 20);
        innerBounds = new Vector2(50, 30);

        templDiff = new Vector2(108, 20);
        temprDiff = new Vector2(20, 108);

        // With these values the steering hit zone is Rect(95, 20, 50, 30) and the centre is (120,
        // 35).
        StearingStickBounds = new Rect(Offset.x + touchZoneWidth / 2 - innerBounds.x / 2, Offset.y + touchZoneHeight / 2 - innerBounds.y / 2, innerBounds.x, innerBounds.y);
        StearingStickCentre = new Vector2(Offset.x + touchZoneWidth / 2, Offset.y + touchZoneHeight / 2);
        StearingStickPosition = StearingStickCentre;
        WidthOfStearing = touchZoneWidth * 0.5f;
        StearingOffset = new Vector2(60, Screen.height - 120);


        // Anchored to the right edge. On a 1024-pixel-wide screen the zone is Rect(974, 95, 30,
        // 50), and the centre is (959, 120).
        acceldecelStickBounds = new Rect(Screen.width - (Offset.x * 2 + 10 + touchZoneHeight / 2 - innerBounds.y / 2), Offset.y + touchZoneWidth / 2 - innerBounds.x / 2, innerBounds.y, innerBounds.x);
        acceldecelStickCentre = new Vector2(Screen.width - (Offset.x * 2 + 10 + touchZoneHeight / 2), Offset.y + touchZoneWidth / 2);
        acceldecelStickPosition = acceldecelStickCentre;
        WidthOfacceldecel = touchZoneHeight * 0.5f;
        acceldecelOffset = new Vector2(Screen.width - 80, Screen.height - 604);


        // Horn zone: Rect(20, 100, 50, 50).
        mHornStickBounds = new Rect(20, 100, touchZoneWidth - 150, touchZoneHeight + 20);

        // The brake zone sits at an absolute x of 870 pixels, unlike the accelerator, which is
        // placed from Screen.width.
        mBrakeStickBounds = new Rect(870, 20, touchZoneWidth - 150, touchZoneHeight + 20);

    }

    void Update()
    {
		
        for (int i = Input.touchCount, ti=0; ti<i ; ti++) {
			
            touch = Input.GetTouch (ti);

            // A new finger is tried against steering, horn, brake and then accelerator, in that
            // order. The first free zone containing it claims it.
            if (touch.phase == TouchPhase.Began) {
                if (!StearingStickDown) 
                {
                    StearingStickDown = IsThumbInsideBounds (touch.position, StearingStickBounds);
                    if (StearingStickDown) 
                    {
                        StearingStickId = touch.fingerId;
                        continue;
                    }
                }


                if (!mHornStickDown) {
                    mHornStickDown = IsThumbInsideBounds (touch.position, mHornStickBounds);
                    if (mHornStickDown) {
                        ismHorn = true;
                        // The horn and brake flags are raised on press and lowered only in the
                        // release branch.
                        InputTpsDriving.mHornInAction = true;
                        mHornStickTouchId = touch.fingerId;
                        continue;
                    }
                }
                if (!mBrakeStickDown) {
                    mBrakeStickDown = IsThumbInsideBounds (touch.position, mBrakeStickBounds);
                    if (mBrakeStickDown) {
                        ismBrake = true;
                        InputTpsDriving.mBrakeInAction = true;
                        mBrakeStickTouchId = touch.fingerId;
                        continue;
                    }
                }
                if (!acceldecalStickDown) 
                {
                    acceldecalStickDown = IsThumbInsideBounds (touch.position, acceldecelStickBounds);
					
                    if (acceldecalStickDown) 
                    {
                        acceldecelStickId = touch.fingerId;
                    }
                }
				
            }

            // Only steering and accelerator movement change values. For horn and brake, movement
            // just keeps the image flag set.
            if (touch.phase == TouchPhase.Moved) 
            {

                if (StearingStickDown && StearingStickId == touch.fingerId) 
                {
                    isStearing = true;
					
                    // Worked example: a touch at (260, 40) gives lDiff (140, 5). The knob offset
                    // becomes (100, 20), and lDiff.x is capped to 100 before being sent. lDiff.y
                    // is not capped.
                    lDiff = touch.position - StearingStickCentre;
                    StearingStickPosition =new Vector3(Mathf.Clamp (lDiff.x, -100, 100), Offset.y) ;
                    if (lDiff.x >= 100)
                        lDiff.x = 100;
                    else if (lDiff.x <= -100)
                        lDiff.x = -100;

                    InputTpsDriving.SetStearingDirection(lDiff);
                }

                if (acceldecalStickDown && acceldecelStickId == touch.fingerId) 
                {
                    isAcceldecel = true;
					
                    // Mirrors steering on the y axis. rDiff.y is capped to ±100, and the knob
                    // keeps Offset.x as its x.
                    rDiff = touch.position - acceldecelStickCentre;
                    acceldecelStickPosition = new Vector2(Offset.x, Mathf.Clamp (rDiff.y, -100, 100));
                    if (rDiff.y >= 100)
                        rDiff.y = 100;
                    else if (rDiff.y <= -100)
                        rDiff.y = -100;

                    InputTpsDriving.SetacceldecelInput(rDiff);
                }
				
                if (mHornStickDown && mHornStickTouchId == touch.fingerId) {
                    ismHorn = true;
                }
                if (mBrakeStickDown && mBrakeStickTouchId == touch.fingerId) {
                    ismBrake = true;
                }
            }
            if (touch.phase == TouchPhase.Stationary) {
				
                if (mHornStickDown && mHornStickTouchId == touch.fingerId) {
                    ismHorn = true;
                }
                if (mBrakeStickDown && mBrakeStickTouchId == touch.fingerId) {
                    ismBrake = true;
                }
            }
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				
                // Sending zero here is followed, the same frame, by the post-loop code sending the
                // wound-down lDiff instead.
                if (StearingStickDown && StearingStickId == touch.fingerId) {
                    StearingStickDown = false;
                    InputTpsDriving.SetStearingDirection(Vector2.zero);
                    isStearing = false;
                    StearingStickId = -1;
                    // Starts the idle knob's return glide from the released offset plus 108.
                    templDiff.x = StearingStickPosition.x + 108;
                    StearingStickPosition = StearingStickCentre;
                }
                if (acceldecalStickDown && acceldecelStickId == touch.fingerId) {
                    isAcceldecel = false;
                    acceldecalStickDown = false;
                    InputTpsDriving.SetacceldecelInput(Vector2.zero);
                    acceldecelStickId = -1;
                    temprDiff.y = acceldecelStickPosition.y + 108;
                    acceldecelStickPosition = acceldecelStickCentre;
                }
                if (mHornStickDown && mHornStickTouchId == touch.fingerId) {
                    ismHorn = false;
                    InputTpsDriving.mHornInAction = false;
                    mHornStickDown = false;
                    mHornStickTouchId = -1;
                }
                if (mBrakeStickDown && mBrakeStickTouchId == touch.fingerId) {
                    ismBrake = false;
                    InputTpsDriving.mBrakeInAction = false;
                    mBrakeStickDown = false;
                    mBrakeStickTouchId = -1;
                }
            }
        }
        // While the finger is held, the last lDiff is sent every frame, so a still finger keeps
        // its steering value.
        if (StearingStickDown) {
            InputTpsDriving.SetStearingDirection(lDiff);
        } else if (!StearingStickDown) {
            // After release, lDiff.x steps one unit per frame toward zero. From 100 it sends 99,
            // 98, … and reaches 0 after 100 frames. A value of exactly 0 goes to the else branch.
            if (lDiff.x < 0 && lDiff.x >= -100) {
                lDiff.x = lDiff.x + 1;
                InputTpsDriving.SetStearingDirection(lDiff);
            } else if (lDiff.x > 0 && lDiff.x <= 100) {
                lDiff.x = lDiff.x - 1;
                InputTpsDriving.SetStearingDirection(lDiff);
            } else {
                lDiff.x = 0;
                InputTpsDriving.SetStearingDirection(lDiff);
            }

            // Moves the idle knob's inset x one pixel per frame toward StearingStickCentre.x
            // (120).
            templDiff = new Vector2(Mathf.MoveTowards(templDiff.x, StearingStickCentre.x, 1), Offset.y);

        }

        // The same hold-and-wind-down logic, applied to the accelerator's rDiff.y and its idle
        // inset y.
        if (acceldecalStickDown) {
            InputTpsDriving.SetacceldecelInput(rDiff);
        } else if (!acceldecalStickDown) {
            if (rDiff.y < 0 && rDiff.y >= -100) {
                rDiff.y = rDiff.y + 1;
                InputTpsDriving.SetacceldecelInput(rDiff);
            } else if (rDiff.y > 0 && rDiff.y <= 100) {
                rDiff.y = rDiff.y - 1;
                InputTpsDriving.SetacceldecelInput(rDiff);
            } else {
                rDiff.y = 0;
                InputTpsDriving.SetacceldecelInput(rDiff);
            }

            temprDiff = new Vector2(Offset.x, Mathf.MoveTowards(temprDiff.y, acceldecelStickCentre.y, 1));

        }
        // Runs after the steering and pedal values for this frame are final, then appends debug
        // text.
        InputTpsDriving.Update ();
        InputTpsDriving.DataString += "Touch : " + touch.position;
        InputTpsDriving.DataString += "\nStearingStickBounds : " + StearingStickBounds;
        InputTpsDriving.DataString += "\nacceldecelStickBounds : " + acceldecelStickBounds;
        InputTpsDriving.DataString += "\nStearingStickPosition: " + StearingStickPosition;
        InputTpsDriving.DataString += "\nacceldecelStickPosition : " + acceldecelStickPosition;
    }

    bool IsThumbInsideBounds (Vector2 touchPosition, Rect analogBounds)
    {


        return analogBounds.Contains (touchPosition);
    }

    /// <summary>
    /// Only moves pixelInset rectangles and swaps textures on GUITexture objects; nothing is drawn
    /// directly here.
    /// </summary>
    void OnGUI()
    {
        // isStearing turns true only after the finger moves. A steering touch that stays still
        // leaves the idle, templDiff-driven inset in place.
        if (!isStearing) {
			
            StearingTexture.pixelInset = new Rect(templDiff.x, Offset.y, 24, 30);
			
        } else {
			
            // The held knob is drawn at 95 plus the clamped offset. At an offset of 100, its inset
            // x is 195.
            StearingTexture.pixelInset = new Rect(Offset.x + touchZoneWidth / 2 - innerBounds.x / 2 + StearingStickPosition.x, Offset.y, 24, 30);
	
        }

        if (!isAcceldecel) {

            // The idle accelerator knob keeps a fixed x, 50 pixels in from the right edge, and
            // takes its y from temprDiff.
            acceldecelTexture.pixelInset = new Rect(Screen.width - (2 * Offset.x + 10), temprDiff.y, 30, 24);

        } else {
            acceldecelTexture.pixelInset = new Rect(Screen.width - (2 * Offset.x + 10), Offset.y + touchZoneWidth / 2 - innerBounds.x / 2 + acceldecelStickPosition.y, 30, 24);
        }

        // As with the shooting buttons, the ...OnDown image is shown while idle and the ...OnUp
        // image while pressed.
        if (!ismHorn) {
            mHornTexture.texture = mHornTextureOnDown;
        } else {
            mHornTexture.texture = mHornTextureOnUp;

        }

        if (!ismBrake) {
            mBrakeTexture.texture = mBrakeTextureOnDown;
        } else {
            mBrakeTexture.texture = mBrakeTextureOnUp;

        }
    }
}
