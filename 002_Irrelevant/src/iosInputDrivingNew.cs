/*
 * Each frame, on-screen driving controls walk every touch. A new touch goes to the first free
 * control whose rect contains it, checked in order: steering, horn, brake, then accel/decel. Moves
 * of an owning finger become clamped offsets sent to InputTpsDriving, and an ended finger releases
 * its control with zero input. After the touches, InputTpsDriving.Update runs and debug text is
 * appended. OnGUI moves the knob GUITextures and swaps the horn and brake textures from the flags
 * set in Update.
 */
using UnityEngine;

public class iosInputDrivingNew : MonoBehaviour {
	
	//stearing
	
	private bool StearingStickDown = false;
	public Rect StearingStickBounds;
	public Vector2 StearingStickPosition;
	public Vector2 StearingStickCentre;
	public float WidthOfStearing ;
	
	private bool isStearing;
	
	public Texture2D stearingTextureOnDown;
	public Texture2D stearingTextureOnUp;
	public Vector2 StearingOffset;
	public GUITexture StearingTexture;
	
	//Brakes&&horn
	private bool mHornStickDown = false;
	private Rect mHornStickBounds;
	private bool ismHorn;
	
	public Texture2D mHornTextureOnDown;
	public Texture2D mHornTextureOnUp;
	public GUITexture mHornTexture;
	
	private bool mBrakeStickDown = false; 
	private Rect mBrakeStickBounds;
	private bool ismBrake;

	public Texture2D mBrakeTextureOnDown;
	public Texture2D mBrakeTextureOnUp;
	public GUITexture mBrakeTexture;
	
	//accel decel
	
	private bool acceldecalStickDown = false;
	public Rect acceldecelStickBounds;
	public Vector2 acceldecelStickPosition;
	public Vector2 acceldecelStickCentre;
	public float WidthOfacceldecel;
	
	private bool isAcceldecel;
	
	public Texture2D acceldecelTextureOnDown;
	public Texture2D acceldecelTextureOnUp;
	public Vector2 acceldecelOffset;
	public GUITexture acceldecelTexture;
	
	public Vector2 Offset;
	private Vector2 lDiff;
	private Vector2 rDiff;
	 
	private Vector2 templDiff, temprDiff;
	private Vector2 innerBounds;
	private bool mActive;
	
	public Touch touch;
	
	private int touchZoneWidth = 200;
	private int touchZoneHeight = 30;
	
	/// <summary>
	/// Each id holds -1 while its control is free.
	/// </summary>
	int StearingStickId=-1;
	int mHornStickTouchId =-1;
	int mBrakeStickTouchId =-1;
	int acceldecelStickId=-1;
	

	
	// Use this for initialization
	void Start () {
		// Start overwrites any Inspector value of Offset. With Offset 20, zone 200x30 and inner
		// 80x50, the steering rect is x 80, y 10, 80x50, and the centre is (110,35).
		Offset = new Vector2 (20, 20);
		
		innerBounds = new Vector2 (80, 50);
		templDiff 	= new Vector2 (108, 20);
		temprDiff 	= new Vector2 (20, 108);
		
		StearingStickBounds = new Rect(Offset.x + touchZoneWidth / 2- innerBounds.x / 2f, Offset.y + touchZoneHeight / 2 - innerBounds.y / 2f, innerBounds.x, innerBounds.y);
		StearingStickCentre	= new Vector2(Offset.x / 2f + touchZoneWidth / 2, Offset.y + touchZoneHeight / 2);
		StearingStickPosition = StearingStickCentre;	
		
		WidthOfStearing = touchZoneWidth * 0.5f;		
		
		StearingOffset = new Vector2 (60, Screen.height - 120);
		
		// The accel rect swaps width and height for a vertical slider and is anchored to the right
		// edge: with Screen.width 1024 it starts at x 984, y 80, is 50x80, and its centre is
		// (959,110).
		acceldecelStickBounds	= new Rect(Screen.width - (Offset.x * 2f + 10 + touchZoneHeight / 2 - innerBounds.y / 2f), Offset.y + touchZoneWidth / 2 - innerBounds.x / 2f, innerBounds.y, innerBounds.x);
		acceldecelStickCentre	= new Vector2(Screen.width -Offset.x * 2f - 10 - touchZoneHeight / 2,Offset.y / 2f + touchZoneWidth / 2);
		acceldecelStickPosition = acceldecelStickCentre;
		
		WidthOfacceldecel = touchZoneHeight * 0.5f;

		acceldecelOffset = new Vector2 (Screen.width - 80, Screen.height - 604);
		

		// The horn and brake rects are both 50x50 at fixed pixels; the brake's x does not follow
		// the screen width.
		mHornStickBounds = new Rect(20, 100, touchZoneWidth - 150,touchZoneHeight + 20);
		mBrakeStickBounds = new Rect(870, 20, touchZoneWidth - 150, touchZoneHeight + 20);
	}
	
	// Update is called once per frame
	void Update () {		
		// Handle screen touches.
		int count = Input.touchCount;
		for( int i = 0; i < count ; i++ ) {
						
			// Kept in a field, so after the loop it holds the last touch read, which the debug
			// text prints; with no touches it keeps its old value.
			touch = Input.GetTouch(i);			
			
			if (touch.phase == TouchPhase.Began){

				// A claimed touch skips the remaining checks, so each Began takes at most one
				// control, and a control is only tested while free.
				if (!StearingStickDown) {
					StearingStickDown = IsThumbInsideBounds(touch.position, StearingStickBounds);
					if (StearingStickDown)  {
						StearingStickId = touch.fingerId;
						continue;
					}
				}
											
				if (!mHornStickDown) {
					mHornStickDown = IsThumbInsideBounds(touch.position, mHornStickBounds);
					if (mHornStickDown) {
						ismHorn = true;
						
						if (ismHorn==true)  {
							InputTpsDriving.mHornInAction = true;
							mHornStickTouchId = touch.fingerId;
							continue;
						}
					}
				}

											
				if (!mBrakeStickDown) {
					mBrakeStickDown = IsThumbInsideBounds(touch.position, mBrakeStickBounds);
					if (mBrakeStickDown) {
						ismBrake = true;
						if (ismBrake==true) {
							InputTpsDriving.mBrakeInAction = true;
							mBrakeStickTouchId = touch.fingerId;
							continue;
						}
					}
				}										
				
				if (!acceldecalStickDown) {
					acceldecalStickDown = IsThumbInsideBounds(touch.position, acceldecelStickBounds);
					if (acceldecalStickDown) {
						acceldecelStickId = touch.fingerId;
					}
				}
			}
			else if (touch.phase == TouchPhase.Moved)
			{														

				//stering
				if (StearingStickDown && StearingStickId == touch.fingerId) {
					isStearing = true;					
					// Only x is clamped to ±100 before being sent; y goes through unclamped. With
					// centre x 110, a touch at x 250 gives 140, which is sent as 100.
					lDiff = (touch.position - StearingStickCentre);					
					StearingStickPosition = new Vector3(Mathf.Clamp(lDiff.x, -100.0f, 100f), Offset.y);
					
					if (lDiff.x >= 100)
						lDiff.x = 100;
					else if(lDiff.x <= -100)
						lDiff.x = -100;
					InputTpsDriving.SetStearingDirection (lDiff);		
				}
				

				if (acceldecalStickDown && acceldecelStickId == touch.fingerId) {					
					isAcceldecel = true;					
					// The vertical slider clamps only y to ±100 and sends x unclamped.
					rDiff = (touch.position - acceldecelStickCentre);					
					acceldecelStickPosition = new Vector2(Offset.x, Mathf.Clamp(rDiff.y, -100.0f, 100f));
					
					if (rDiff.y >= 100)
						rDiff.y = 100;
					else if(rDiff.y <= -100)
						rDiff.y = -100;
					InputTpsDriving.SetacceldecelInput (rDiff);						
				}
				
				
				// Horn and brake just stay pressed while their finger moves or rests, wherever it
				// goes.
				if (mHornStickDown && mHornStickTouchId == touch.fingerId) {
					ismHorn = true;
				}
			
				if (mBrakeStickDown && mBrakeStickTouchId == touch.fingerId) {
					ismBrake = true;
				}			
			}
			else if (touch.phase == TouchPhase.Stationary) {
				
				if (mHornStickDown && mHornStickTouchId == touch.fingerId) {
		
					ismHorn = true;
				
				}
				
				if (mBrakeStickDown && mBrakeStickTouchId == touch.fingerId) {
					ismBrake = true;
				}
				
			}			
			else if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) {

				
				// On release each control sends zero input and recentres its knob position for
				// OnGUI.
				if (StearingStickDown && StearingStickId == touch.fingerId) {
					StearingStickDown = false;
					InputTpsDriving.SetStearingDirection (Vector2.zero);
					isStearing = false;					
					StearingStickId = -1;
					StearingStickPosition = StearingStickCentre;
				}
				if (acceldecalStickDown && acceldecelStickId == touch.fingerId) {
					
					isAcceldecel = false;
					acceldecalStickDown = false;
					InputTpsDriving.SetacceldecelInput (Vector2.zero);					
					acceldecelStickId = -1;
					acceldecelStickPosition = acceldecelStickCentre;
				}
				if (mHornStickDown && mHornStickTouchId == touch.fingerId) {
				
						ismHorn = false;
						InputTpsDriving.mHornInAction = false;
						mHornStickDown = false;
						mHornStickTouchId=-1;
				}
				
				if (mBrakeStickDown && mBrakeStickTouchId == touch.fingerId) {
					ismBrake = false;
					InputTpsDriving.mBrakeInAction = false;
					mBrakeStickDown = false;
					mBrakeStickTouchId=-1;
				}										
			}
		}					
		
		InputTpsDriving.Update ();
		
		InputTpsDriving.DataString += "Touch : "+touch.position;
		InputTpsDriving.DataString += "\nStearingStickBounds : "+StearingStickBounds; 
		InputTpsDriving.DataString += "\nacceldecelStickBounds : "+acceldecelStickBounds;		
		InputTpsDriving.DataString += "\nStearingStickPosition: "+StearingStickPosition;
		InputTpsDriving.DataString += "\nacceldecelStickPosition : "+acceldecelStickPosition;
	}
	
	void OnGUI()
	{		
				if(!isStearing) 
			{
				// At rest the knob x is StearingStickPosition.x, which is 110. While steering, a
				// base of 40+100-40 = 100 is added to the clamped offset, so ±100 maps to x
				// 0..200.
				StearingTexture.pixelInset = new Rect(StearingStickPosition.x , Offset.y, 24, 30);
			}
			else 
			{
				StearingTexture.pixelInset =new Rect(Offset.x *2 + touchZoneWidth / 2 - innerBounds.x / 2f + StearingStickPosition.x, Offset.y, 24f,30f);
			}
				if(!isAcceldecel) 
			{
				// The vertical knob works the same way: at rest it sits at y 110, and while active
				// 100 is added to the clamped y offset.
				acceldecelTexture.pixelInset = new Rect(Screen.width - (Offset.x *2 + 10),  acceldecelStickPosition.y, 30,24);
			}
			else
			{
				acceldecelTexture.pixelInset =new Rect(Screen.width - (Offset.x *2 + 10), Offset.y*2 + touchZoneWidth / 2 - innerBounds.x / 2f + acceldecelStickPosition.y, 30f,24f);
			}
			
			if(!ismHorn){
				mHornTexture.texture =  mHornTextureOnDown;}
			else{
				mHornTexture.texture =  mHornTextureOnUp;
			}
			if(!ismBrake){
				mBrakeTexture.texture =  mBrakeTextureOnDown;}
			else{
				mBrakeTexture.texture =  mBrakeTextureOnUp;
			}
	}
	
	bool IsThumbInsideBounds(Vector2 touchPosition, Rect analogBounds) {
		// A plain containment test in touch space, whose origin is bottom-left.
		return analogBounds.Contains(touchPosition);
	}
	
}
