/*
 * Base for every level manager. In Awake it registers with the global GameManager, initializes the
 * input manager if one is set, takes the shared pause screen, resets time scale and turns on the
 * level's UI camera. Subclasses supply Pause, Resume and CanPause. The save and load hooks by
 * default return empty LevelData and report success.
 */
using UnityEngine;

/// <summary>
/// Defines:
/// 1. level and states
/// 2. level serialization : save and load
/// 3. handles pause/resume/pausable delegartion
/// 4. camera/ sound settings per level
/// </summary>
public  abstract class LevelManager : MonoBehaviour
{
	public string levelName;
    public Camera m_levelUICamera;
    public InputManager m_inputManager;

	public HypeSoundManager soundManager;
	
	protected PauseUIPageController m_pauseScreen;

	/// <summary>
	/// To check the current camera and enable / isable them on pause/resume
	/// </summary>
	protected Camera m_currcamera;

    protected LevelData m_lvlData;

    protected GameManager m_gameManager;

    public virtual void OnEnable()
    {
        gameObject.tag = "SceneManager";
    }

	/// <summary>
	/// Level Manager on Awake event
	/// </summary>
	public virtual void Awake ()
	{
		m_gameManager =	GameManager.gameManager;
		m_gameManager.RegisterLevelManager(this);
        // The UI camera is required: SetUICamera below enables it straight away.
        TELSALIA.Utilities.NullAssertBreak(m_levelUICamera,"UI Camera is not setup for the level : "+levelName);

        if (m_inputManager != null)
        {
            m_inputManager.Initialize();
        }
        m_pauseScreen = m_gameManager.m_pauseScreen;
        // Clears a zero time scale left by a pause or end menu in the previous level.
        Time.timeScale = 1;
        
        SetUICamera(m_levelUICamera);
        
	}
	
	public virtual void StartLevel(LevelData a_startData)
	{
		if(soundManager!=null)
		{
			soundManager.StartLevel();
		}
	}

	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}

	public abstract void Pause();

	public abstract void Resume();
	
	public abstract bool CanPause();

    /// <summary>
    /// Keeps one tracked UI camera on: the previous one is disabled, then the new one enabled, so
    /// passing the current camera leaves it enabled. The result is always true.
    /// </summary>
    protected bool SetUICamera(Camera a_UICamera)
    {
        Camera lastCamera = m_currcamera;
        m_currcamera = a_UICamera;

        if (lastCamera != null)
        {
            lastCamera.enabled = false;
        }
        m_currcamera.enabled = true;
        Debug.Log("Camera disabled : " + lastCamera);
        Debug.Log("Camera enabled : " + m_currcamera.name);
        return true;
    }

	public virtual LevelData getSaveData()
	{
		return new LevelData();
	}
	
	public virtual LevelData getCheckpointSaveData()
	{
		return new LevelData();
	}

	public virtual bool setLoadData(LevelData a_loadData)
	{
		return true;
	}
}
