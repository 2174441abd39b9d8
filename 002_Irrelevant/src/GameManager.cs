/*
 * Persistent singleton that holds the static references to the other managers and drives
 * level-to-level flow. Every transition goes through MoveToLevel. It unloads the previous level's
 * asset bundle, stores the data to hand over and records the unlock, then loads either the level's
 * scene or the loading scene. When the new scene reports it has loaded, OnLevelWasLoaded resolves
 * the Level and gives it the LevelManager that called RegisterLevelManager. It also cycles the ad
 * adapter when the level type changes and starts the level after m_levelStartDelay. Quit, restart
 * and completion first fade to black; OnFadeComplete then calls MoveToLevel with the target they
 * stored.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// GameManager class. This is the MAIN class. Also the only singleton in the game.
/// It stays alive across all the levels in the game and guides the flow of the game as it wishes.
/// GameManager relies on LevelManager and GameplayManager to do their tasks. 
/// GameManager just cares about the levels in the game.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Statics filled in OnEnable, Awake and RegisterLevelManager, and read through the static
    /// properties below.
    /// </summary>
    static GameManager m_gameManager = null;
    static SettingsManager m_settingsManager;
    static UnlocksManager m_unlocksManager;
    static GUIManager m_guiManager;
    static FadeManager m_fadeManager;
    static LevelManager m_levelManager;
    static public SaveManager m_saveManager;
    static InputManager m_inputManager;

    // Attributes
    // Specifies whether User progression should always overwrite.
    public bool m_forceGameSaveOverwrite = false;
    private Level m_currentLevel;
    private Level m_prevLevel;

	/// <summary>
	/// Set only for levels that require loading. When OnLevelWasLoaded receives index -1, it takes
	/// the level from here.
	/// </summary>
	private Level m_downloadedLevel;

    /// <summary>
    /// Gets the current game level.
    /// </summary>
    /// <value>The current level.</value>
    public Level CurrentLevel
    {
        get { return m_currentLevel; }
    }
    public Level[] m_gameLevels;
	// Current level manager attached to the current level
	private LevelManager m_currentLvlMgr;

	// Specifies if the game is in Debug mode
	public bool m_DebugMode = false;
    // Specifies the app version number
    public int m_appVersion = 1;
    // May be useful for preventing the user from starting gameplay at various points of the game
    private bool m_Playable = true;
	
	// The Starting Sequence Number - Useful for debugging in Debug mode
	public int m_StartSequence = 1;

    /// <summary>
    /// m_levelData goes to ordinary levels. m_loadingLevelData goes to the loading scene and
    /// carries the "lvlName" target.
    /// </summary>
    private LevelData m_levelData;
    private LevelData m_loadingLevelData;
    private string m_levelToLoad;

    public float m_levelStartDelay = 2.0f;

    public int m_StartLevel = 1;

	/// <summary>
	/// The main menu level.
	/// </summary>
	public string m_MainMenuLevelName = "4_MainMenu";
    
    /// <summary>
    /// OnLevelWasLoaded compares scene names with this. With the defaults it equals the main menu
    /// name, so the main menu receives m_loadingLevelData.
    /// </summary>
    public string m_LoadingLevelName = "4_MainMenu";

	public string m_ConfigLevelName = string.Empty;

    public PauseUIPageController m_pauseScreen;

    public Camera m_PauseUICamera;

    public GameObject m_adAdapter;

    /// <summary>
    /// Overwritten by OnLevelComplete and exposed through UnLockLevel.
    /// </summary>
    private string m_unLockLevel = "Shooting_v41";

    /// <summary>
    /// The position in this array gives the 1-based game level number that getGameLevelId returns.
    /// </summary>
    public int[] m_gameLevelIDs;

    public bool isPause{ get; set; }

    public bool m_isEnableAd = true;

    public bool m_disableSleep = true; 

    public bool m_liteVersion = true;

    /// <summary>
    /// Gets the game manager singleton.
    /// </summary>
    /// <value>The game manager.</value>
    public static GameManager gameManager
    {
        get { return m_gameManager; }
    }
    /// <summary>
    /// Gets the settings manager.
    /// </summary>
    /// <value>The settings manager.</value>
    public static SettingsManager settingsManager
    {
        get { return m_settingsManager; }
    }
    public static UnlocksManager unlocksManager
    {
        get { return m_unlocksManager; }
    }
    public static GUIManager guiManager
    {
        get { return m_guiManager; }
    }
    public static FadeManager fadeManager
    {
        get { return m_fadeManager; }
    }
    public static LevelManager levelManager
    {
        get { return m_levelManager; }
    }
    /// <summary>
    /// Gets the save manager singleton.
    /// </summary>
    /// <value>The save manager.</value>
    public static SaveManager saveManager
    {
        get { return m_saveManager; }
    }

    public static InputManager inputManager
    {
        get { return m_inputManager; }
    }

    /// <summary>
    /// Call when the object is instantiated.
    /// Just sets the static reference(Singleton) to itself.
    /// </summary>
    void OnEnable()
    {
        // Each enable overwrites the reference, so gameManager returns the most recently enabled
        // instance.
        m_gameManager = this;
        Debug.Log("Enabled");
    }

	void OnDisable ()
	{
	}

    /// <summary>
    /// Call when the object is instantiated.
    /// Preserve itself across all the levels.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this);
        // Settings and unlocks managers are created here; the fade, save and GUI managers must
        // already exist on this object or its children.
        m_settingsManager = gameObject.AddComponent<SettingsManager>();
        m_unlocksManager = gameObject.AddComponent<UnlocksManager>();
        m_fadeManager = gameObject.GetComponentInChildren<FadeManager>();
        m_saveManager = gameObject.GetComponentInChildren<SaveManager>();
        m_guiManager = gameObject.GetComponentInChildren<GUIManager>();

        gameObject.tag = "GameManager";
        if (m_disableSleep)
        {
            Screen.sleepTimeout = 0f;
        }
        showDeviceInfo();
        m_loadingLevelData = new LevelData();
        // Seeds the entry that MoveToLevel fills with the target level name before it loads the
        // loading scene.
        m_loadingLevelData.AddData("lvlName", null);

        Application.backgroundLoadingPriority = ThreadPriority.High;

        // The adapter is deactivated only when ads are disabled in the lite version. Otherwise it
        // stays active, but OnLevelWasLoaded sends it nothing while m_isEnableAd is false.
        if (m_liteVersion && !m_isEnableAd)
        {
            m_adAdapter.SetActiveRecursively(false);
        }
    }
    void Start()
    {
        // Start the game
        StartGame();
    }
    public virtual void Update()
    {
    }
    /// <summary>
    /// Starts the game.
    /// </summary>
    void StartGame()
    {
        if (m_Playable)
        {
            if (m_gameLevels == null || m_gameLevels.Length < 1)
            {
                Debug.Log("No Levels!");
                return;
            }

            // Normal mode loads build index m_StartLevel directly. Debug mode goes through
            // MoveToLevel with the start sequence, and it first sets m_currentLevel because
            // MoveToLevel dereferences it.
            if (m_DebugMode == false)
            {
                Application.LoadLevel(m_StartLevel);
            }
            else
            {
                LevelData loadData = new LevelData();
                loadData.m_SequenceId = m_StartSequence;
                loadData.m_seqData = new SequenceData();

                m_currentLevel = m_gameLevels[0];
                MoveToLevel(FindLevelById(m_StartLevel).levelName, loadData);
            }
        }
    }
    void OnLevelWasLoaded (int a_levelIndex)
	{
        Debug.Log("Level loaded : " + a_levelIndex);
		// A loaded index of -1 stands for the asset-bundle level remembered in m_downloadedLevel.
		if (a_levelIndex == -1)
		{
            a_levelIndex = m_downloadedLevel.levelId;
            m_currentLevel = m_downloadedLevel;
		}
		else
		{
            m_currentLevel = FindLevelById(a_levelIndex);
		}

		// m_currentLvlMgr was cleared in MoveToLevel. It is non-null here only if the new scene's
		// LevelManager has already called RegisterLevelManager.
		m_currentLevel.levelManager = m_currentLvlMgr;
		m_levelManager = m_currentLvlMgr;

        TELSALIA.Utilities.NullAssert(m_currentLevel, "Level " + a_levelIndex + " is not added to GameManager");

        if (m_isEnableAd)
        {
            // m_currentLevel is already set at this point. The re-created banner reads
            // GetCurrentLevel to choose top or bottom placement. DontRequireReceiver lets an
            // adapter without these methods ignore the messages.
            if (m_prevLevel == null || m_prevLevel.levelType != m_currentLevel.levelType)
            {
                m_adAdapter.SendMessage("PauseRefresh", SendMessageOptions.DontRequireReceiver);
                m_adAdapter.SendMessage("ResumeRefresh", SendMessageOptions.DontRequireReceiver);
            }
        }
        
        if ((FindLevelById(a_levelIndex)).levelName == m_LoadingLevelName)
        {
            StartCoroutine(startLevelDelayed(m_loadingLevelData));
        }
        else
        {
            StartCoroutine(startLevelDelayed(m_levelData));
        }
    }

    private IEnumerator startLevelDelayed(LevelData a_lvlData)
    {
        // After the wait, the call uses whichever manager is registered at that moment.
        yield return new WaitForSeconds(m_levelStartDelay);
        m_currentLvlMgr.StartLevel(a_lvlData);
    }

    public void RegisterLevelManager(LevelManager a_currentLevelManager)
    {
        Debug.Log("Registered Level Manage FindLevelByNamr : " + a_currentLevelManager.levelName);
        m_currentLvlMgr = a_currentLevelManager;
        // The input manager is taken from each newly registered level manager.
        m_inputManager = a_currentLevelManager.m_inputManager;
    }

    public void MoveToLevel(string a_nextLevel, LevelData a_levelData = null)
    {
        Level lvl = FindLevelByName(a_nextLevel);
        TELSALIA.Utilities.NullAssert(lvl, "Unknown Level : " + a_nextLevel + ". Cannot Move.");

        // Requires a current level: the outgoing level is detached from its manager and kept as
        // m_prevLevel.
        m_currentLevel.levelManager = null;
        m_prevLevel = m_currentLevel;

        if (m_prevLevel.requiresLoading && m_prevLevel.assetBundle != null)
        {
            // Unload(true) also destroys objects loaded from the bundle. Unused assets are freed
            // next, and the download cache is cleared.
            m_prevLevel.assetBundle.Unload(true);
            m_prevLevel.assetBundle = null;

            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            Caching.CleanCache();
        }
        // The references stay empty until OnLevelWasLoaded and RegisterLevelManager fill them for
        // the new scene.
        m_currentLevel = null;
        m_currentLvlMgr = null;
        m_levelManager = null;

        m_levelData = a_levelData;

        // The unlock is saved before the scene load starts.
        handleLevelUnlock(lvl);

        if (lvl.requiresLoading)
        {
            // Bundle levels go through the loading scene. The target name travels in
            // m_loadingLevelData, and the Level is kept for the -1 case.
            m_loadingLevelData.AddData("lvlName", a_nextLevel);
            m_downloadedLevel = lvl;
			Application.LoadLevel(m_LoadingLevelName);
        }
        else
        {
            Application.LoadLevel(lvl.levelId);
        }
    }
    public void SetLoadDataLevel(string _nextLevel, LevelData _levelData)
    {
        MoveToLevel(_nextLevel, _levelData);
    }
    /// <summary>
    /// Does nothing unless run with StartCoroutine. It waits time seconds, then calls MoveToLevel.
    /// </summary>
    private IEnumerator MoveToLevel(float time, string a_nextLevel, LevelData a_levelData = null)
    {
        yield return new WaitForSeconds(time);
        MoveToLevel(a_nextLevel, a_levelData);
    }
    

    public void TogglePause()
    {
        
    }

    /// <summary>
    /// Linear search that returns the first match, or null if no level has that id.
    /// </summary>
    private Level FindLevelById(int a_lvlId)
    {
        foreach(Level lvl in m_gameLevels)
        {
            if (lvl.levelId == a_lvlId)
            {
                return lvl;
            }
        }
        return null;
    }

    /// <summary>
    /// Case-sensitive exact name match that returns null when no level matches.
    /// </summary>
    public Level FindLevelByName(string a_lvlName)
    {
        foreach (Level lvl in m_gameLevels)
        {
            if (lvl.levelName.Equals(a_lvlName))
            {
                return lvl;
            }
        }
        return null;
    }

    public void QuitLevel()
    {
        // Earlier fades are cancelled, so only this fade's completion triggers OnFadeComplete.
        fadeManager.CancelAllFades();
        fadeManager.m_fadeColor = Color.black;
        fadeManager.StartFade(FadeType.FadeIn, new OnFadeCompleteHandler(OnFadeComplete), false);
        m_levelToLoad = m_MainMenuLevelName;
        m_levelData = null;
    }

    public void RestartLevel(LevelData a_levelData)
    {
        fadeManager.CancelAllFades();
        fadeManager.m_fadeColor = Color.black;
        // The restart fade is set to 2. It reloads the current level with the caller's data.
        fadeManager.m_fadeLength = 2;
        fadeManager.StartFade(FadeType.FadeIn, new OnFadeCompleteHandler(OnFadeComplete), false);
        m_levelToLoad = m_currentLevel.levelName;
        m_levelData = a_levelData;
    }

    public void OnLevelComplete(string a_nextLevel)
    {
        fadeManager.CancelAllFades();
        fadeManager.m_fadeColor = Color.black;
        fadeManager.StartFade(FadeType.FadeIn, new OnFadeCompleteHandler(OnFadeComplete), false);
        m_levelToLoad = a_nextLevel;
        // The completed level's successor is also recorded as the level to unlock.
        m_unLockLevel = a_nextLevel;
        m_levelData = null;
    }

    private void OnFadeComplete(FadeType a_type)
    {
        // Uses m_levelToLoad and m_levelData as left by QuitLevel, RestartLevel or
        // OnLevelComplete.
        MoveToLevel(m_levelToLoad, m_levelData);
    }

    public string UnLockLevel 
    {
        get { return m_unLockLevel; }
        set { m_unLockLevel = value; }
    }

    public SaveData getSaveData()
    {
        // Returns null while no level manager is registered, such as between MoveToLevel and the
        // next registration.
        if (m_currentLvlMgr == null)
            return null;

        return new SaveData()
           {
               m_levelData = m_currentLvlMgr.getCheckpointSaveData(),
               m_levelId = m_currentLevel.levelId,
               m_levelName = m_currentLevel.levelName
           };
    }

    public bool setLoadData(SaveData a_loadData)
    {
        // Returns true without reading its argument.
        return true;
    }

    private void handleLevelUnlock(Level unlockedLevel)
    {
        if (unlockedLevel == null)
            return;

        // Only Game-type levels are recorded. The save holds the level's id and name with null
        // level data, and the unlock index comes from getGameLevelId.
        if (unlockedLevel.levelType != LevelType.Game)
            return;

        SaveData saveData = new SaveData();
        saveData.m_levelData = null;
        saveData.m_levelId = unlockedLevel.levelId;
        saveData.m_levelName = unlockedLevel.levelName;

        m_saveManager.SaveGameSaveDataForced(saveData);
        m_saveManager.SaveUnlockData(getGameLevelId(unlockedLevel.levelId));
    }

    private int getGameLevelId(int a_levelId)
    {
        // Example: m_gameLevelIDs {3, 5, 7} with id 5 returns 2; id 4 returns -1.
        for (int i = 0; i < m_gameLevelIDs.Length; i++)
        {
            if (m_gameLevelIDs[i] == a_levelId)
            {
                return i + 1;
            }
        }
        return -1;
    }

    public Level GetCurrentLevel()
    {
        return m_currentLevel;
    }

    private void showDeviceInfo()
    {
        // Logs the device's system and graphics details once, at Awake.
        Debug.Log("SYS_INFO : OS - " + SystemInfo.operatingSystem);
        Debug.Log("SYS_INFO : CPU Count - " + SystemInfo.processorCount);
        Debug.Log("SYS_INFO : CPU Type - " + SystemInfo.processorType);
        
        Debug.Log("SYS_INFO : Memory - " + SystemInfo.systemMemorySize);

        Debug.Log("SYS_INFO : Device Model - " + SystemInfo.deviceModel);
        Debug.Log("SYS_INFO : Device Name - " + SystemInfo.deviceName);
        Debug.Log("SYS_INFO : Device UID - " + SystemInfo.deviceUniqueIdentifier);

        Debug.Log("SYS_INFO : GPU Device Id - " + SystemInfo.graphicsDeviceID);
        Debug.Log("SYS_INFO : GPU Device Name - " + SystemInfo.graphicsDeviceName);
        Debug.Log("SYS_INFO : GPU Memory - " + SystemInfo.graphicsMemorySize);
        Debug.Log("SYS_INFO : GPU Fillrate - " + SystemInfo.graphicsPixelFillrate);
		
    }
}
