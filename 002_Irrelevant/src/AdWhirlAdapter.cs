using UnityEngine;

public class AdWhirlAdapter : MonoBehaviour
{
 	public bool autorotateAds = true;
 	public bool isLandscape = true;
    public string publisherId = "YOUR_ADWHIRL_PUBLISHER_ID";
    private bool isEnabled;

 	private float m_screenWidth;
    private float m_screenHeight;
    private int bannerWidth;

    public float m_startDelay = 2.0f;

	void Start ()
	{
        m_screenWidth = (float)Screen.width;
        m_screenHeight = (float)Screen.height;
        Debug.Log ("Screen width : " + m_screenWidth);
        // Banner width in pixels, used to centre the banner horizontally: on a 480 wide screen the
        // left edge is (480 - 320) / 2 = 80.
        bannerWidth = 320;
        DontDestroyOnLoad (gameObject);
		// AdWhirlBinding.init calls into JNI to get the local Android Activity context. It must be called
		// before any calls to createBanner
		AdWhirlBinding.init( publisherId );
 		
 		// Instantiate the Ad
 		createAd();
 		isEnabled = true;
	}
 
	/// <summary>
	/// Every frame, any orientation other than LandscapeLeft is forced back to LandscapeLeft for
	/// both the ads and the screen.
	/// </summary>
	void Update()
	{
		// so admittedly not a very elegant way to handle this, 
		if( Input.deviceOrientation != DeviceOrientation.LandscapeLeft )
		{
  	 		AdWhirlBinding.rotateToOrientation( DeviceOrientation.LandscapeLeft );
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
	}
	void createAd()
	{
		// create the banner immediately after init is called or things will get sideways.....sometimes literally
		if( isLandscape )
		{
            // Gameplay levels get the banner at the top; every other level, or no current level,
            // gets it 50 pixels above the bottom edge.
            Level currentLevel = GameManager.gameManager.GetCurrentLevel();
            if (currentLevel != null && currentLevel.levelType == LevelType.Game)
            {
                AdWhirlBinding.createBanner((m_screenWidth - bannerWidth) / 2, 0);
            }
            else
            {
                AdWhirlBinding.createBanner((m_screenWidth - bannerWidth) / 2, m_screenHeight - 50 );
            }
           
		
			AdWhirlBinding.rotateToOrientation( DeviceOrientation.LandscapeLeft );
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else
		{  
			AdWhirlBinding.createBanner( 0, 0 );
        }
		
		// if we aren't going to auto-rotate the ads, get rid of the script immediately
		if( !autorotateAds )
		{
			// Destroying the object here also stops the orientation handling in Update.
			Destroy (gameObject);
        }
	}

    /// <summary>
    /// ShowAd and HideAd track isEnabled, so repeated calls neither create a second banner nor
    /// destroy a missing one.
    /// </summary>
    private void ShowAd()
    {
        if (!isEnabled)
        {
            createAd();
            isEnabled = true;
        }
    }

    private void HideAd()
    {
        if (isEnabled)
        {
            AdWhirlBinding.destroyBanner();
            isEnabled = false;
        }
    }

    /// <summary>
    /// PauseRefresh and ResumeRefresh are reached by name through SendMessage from GameManager when
    /// the level type changes.
    /// </summary>
    private void PauseRefresh()
    {
        Debug.Log("Pause Refresh");
        HideAd();
    }

    private void ResumeRefresh()
    {
        Debug.Log("Resume Refresh");
        ShowAd();
    }

    void OnApplicationPause(bool paused)
    {
        DeviceOrientation orientation = Input.deviceOrientation;
        if (orientation == DeviceOrientation.FaceUp || orientation == DeviceOrientation.FaceDown)
        {
            orientation = DeviceOrientation.LandscapeLeft;
        }
        AdWhirlBinding.rotateToOrientation(orientation);
        // Casts the device orientation to a screen orientation.
        Screen.orientation = (ScreenOrientation)orientation;
    }
}
