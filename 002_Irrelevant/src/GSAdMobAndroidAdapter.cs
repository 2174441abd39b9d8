/*
 * Keeps one AdMob phone banner (320 wide) on Android, centred horizontally, and refreshes it on a
 * repeating timer. It sits at the top during Game-type levels and near the bottom otherwise. Start
 * initializes the plugin before the first banner is created. GameManager sends PauseRefresh and
 * ResumeRefresh by name to destroy and re-create the banner, and _bannerCreated records whether a
 * banner exists so a repeated pause or resume does nothing.
 */
using UnityEngine;

public class GSAdMobAndroidAdapter : MonoBehaviour
{
    private bool _bannerCreated;
    private float m_screenWidth;
    private float m_screenHeight;
    public string adMobPubliserId = "YOUR_ADMOB_PUBLISHER_ID";
    public float adRefreshRate = 15;

    void Start()
    {
        DontDestroyOnLoad(gameObject);

        m_screenWidth = (float)Screen.width;
        m_screenHeight = (float)Screen.height;

        // It is mandatory that you call AdMobAndroid.init with your publisher ID before you call createBanner.
        AdMobAndroid.init(adMobPubliserId);
        
        if (!_bannerCreated)
        {
            createBanner();
        }
        _bannerCreated = true;
    }

    private void createBanner()
    {
        // Positions are divided by the density. Example: width 1280 and density 2 give x = ((1280
        // - 320) / 2) / 2 = 240. In the bottom case, height 720 gives y = 720 - 50 * 2 = 620.
        float density = AdMobAndroid.getScreenDensity();
        Level currentLevel = GameManager.gameManager.GetCurrentLevel();

        if (currentLevel != null && currentLevel.levelType == LevelType.Game)
        {
            Debug.Log("AD : Screen width - " + m_screenWidth + ", Density : " + density);
            Debug.Log("AD : creating banner at - " + ((m_screenWidth - 320) / 2) / density + " , " + 0);
            AdMobAndroid.createBanner(AdMobAndroidAd.phone_320x50, ((m_screenWidth - 320) / 2) / density, 0);
        }
        else
        {
            Debug.Log("AD : Screen width - " + m_screenWidth + ", Density : " + density);
            Debug.Log("AD : creating banner at - " + ((m_screenWidth - 320) / 2) / density + " , " + (m_screenHeight/density-50));
            AdMobAndroid.createBanner(AdMobAndroidAd.phone_320x50, ((m_screenWidth - 320) / 2) / density, m_screenHeight - 50 * density);
        }
        // Every adRefreshRate seconds, attempt to refresh the Ad
        InvokeRepeating("RefreshAd", 2f, adRefreshRate);
    }

    private void RefreshAd()
    {
        AdMobAndroid.refreshAd();
    }

    void PauseRefresh()
    {
        Debug.Log("Pausing refresh");
        // Without this guard a second pause would call destroyBanner with no banner present.
        if (_bannerCreated)
        {
            AdMobAndroid.destroyBanner();
            CancelInvoke("RefreshAd");
            _bannerCreated = false;
            Debug.Log("Refresh paused");
        }
    }

    void ResumeRefresh()
    {
        Debug.Log("Resuming refresh");
        if (!_bannerCreated)
        {
            createBanner();
            _bannerCreated = true;
            Debug.Log("Refresh resumed");
        }
    }
}
