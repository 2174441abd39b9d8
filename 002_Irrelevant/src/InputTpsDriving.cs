/*
 * Static store for driving input, kept the same way as InputTps. Setters and writers fill the raw
 * fields. Update copies them into the New fields, derives accel from the accelerate/decelerate
 * input and rebuilds DataString for display.
 */
using UnityEngine ;

public static class InputTpsDriving
{

	//  driving


	public static bool PauseInAction = false;
	public static bool PauseInActionNew = false;
	public static bool mHornInAction = false;
	public static bool mHornInActionNew = false;
	public static bool mBrakeInAction = false;
	public static bool mBrakeInActionNew = false;
	public static float steering;
    public static float accel;
	public static Vector2 SetstearingXY = Vector2.zero;
	public static Vector2 SetstearingXYNew = Vector2.zero;
	public static Vector2 SetacceldecelXY = Vector2.zero;
	public static Vector2 SetacceldecelXYNew = Vector2.zero;
    public static HudFPSShooting hud;
    public static string DataString;
    public static bool isAccelPressed = false;
    public static bool isDecelPressed = false;
    
    //-----------------------------------------------
    

    public static void Start()
    {
    	 
    }
    //-----------------------------------------------	
    public static void Update()
    {
    	mBrakeInActionNew = mBrakeInAction;
    	mHornInActionNew = mHornInAction;
    	// accel is the raw y divided by 100: a y of 50 gives 0.5, and a y of -100 gives -1.
    	accel = SetacceldecelXY.y/100;
        SetstearingXYNew = SetstearingXY;
		SetacceldecelXYNew = SetacceldecelXY;
		PauseInActionNew = PauseInAction;
		
		
		
		 //----- do not transfer values
        DataString = "\n";
        // Built only from snapshot values, so the text begins with a blank line.
        DataString = DataString + ("\nSetacceldecelXYNew : " + SetacceldecelXYNew);
        DataString = DataString + ("\nSetstearingXYNew : " + SetstearingXYNew);
        DataString = DataString + ("\nmBrakeInActionNew : " + mBrakeInActionNew);
        DataString = DataString + ("\nmHornInActionNew : " + mHornInActionNew);
    }
    //-----------------------------------------------
    
    public static void SetStearingDirection(Vector2 moveDir)
    {
        // Only x is written; the stored y keeps its earlier value.
        SetstearingXY.x = moveDir.x;
    }

    public static void SetacceldecelInput(Vector2 moveDir)
    {
        // Replaces the whole vector; accel reflects it at the next Update.
        SetacceldecelXY = moveDir;
    }
    
    //-----------------------------------------------
}
