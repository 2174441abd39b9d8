/*
 * Runs a gameplay level around the GameplayManager on the same object: Awake initializes that
 * manager with this level, and StartLevel starts gameplay from the given sequence id and data, or
 * from sequence 1 when none is given. Update turns the pause button into a toggle: pausing mutes
 * sound, switches to the pause camera, freezes Time.timeScale and shows the shared pause pages,
 * whose buttons call back into the On* handlers. The hasEnded flag stops EndLevel, ExitLevel and
 * automatic pausing once the level is over, and OnGameLevelEnd does the shared teardown before
 * GameManager loads another level.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Defines a Gameplay based level Manager. Contains only one ( Gameplay Sequence ) active. assigns level to gameplay sequence through gameplayManager, defines GameLevel and uses level start data about current gameplay sequence parsed from the current gameplay state between levels accross game states. Also defines pause/resume effects and defines save and restore of level.
/// </summary>
public abstract class GameLevel : LevelManager, IPauseScreenHandler
{
	/// <summary>
	/// The gameplay manager.
	/// </summary>
	[HideInInspector]
	public GameplayManager m_gameplayMgr;

	/// <summary>
	/// The m_next level.
	/// </summary>
	public string m_nextLevel;

	/// <summary>
	/// Player Ref
	/// </summary>
	public GameObject playerRef;
	
	/// <summary>
	/// If this is a play through end
	/// </summary>
	public bool hasEnded = false;

	/// <summary>
	/// Seconds of scaled game time that EndLevel waits, through ShowGamePlayMenu, before the end
	/// menu appears.
	/// </summary>
	public float m_showEndScreenDelay = 3.0f;
    /// <summary>
    /// Time scale saved when pausing, so resuming can restore a scale other than 1; a saved value
    /// of 0 or less resumes at 1.
    /// </summary>
    private float m_timeScaleBeforePause;
	private bool m_inputManagerBeforePause;
    private bool m_guiManagerBeforePause;

    private bool m_exitingLevel = false;

	public override void Awake()
	{
		base.Awake();

		GameManager.fadeManager.StartFade(FadeType.FadeOut,null,false);
		
		m_gameplayMgr = GetComponent<GameplayManager>();
		// GameplayManager must sit on the same GameObject, and it is initialized here, before any
		// StartLevel call uses it.
		TELSALIA.Utilities.NullAssert(m_gameplayMgr,"GameLevel : GameplayManager is null");

		m_gameplayMgr.InitializeGameplay(this);
        Debug.Log("GameLevel awake");
	}

    public override void Start()
    {
        base.Start();
    }
    /// <summary>
	/// Start a specific level based on the given GameplaySequence based level data
	/// </summary>
	/// <param name="a_startData">the level start data</param>
	public override void StartLevel(LevelData a_startData)
	{
		base.StartLevel(a_startData);
		
		GameManager.guiManager.StartLevel();

		if(soundManager!=null)
		{
			soundManager.StartLevel();
		}
		GameManager.fadeManager.StartFade(FadeType.FadeOut,null,false);
		
		if(a_startData!=null)
		{
			// Saved or checkpoint data resumes at its stored sequence; null start data means a
			// fresh start at sequence 1.
			m_gameplayMgr.m_StartSequence = a_startData.m_SequenceId;
			m_gameplayMgr.StartGameplay(a_startData.m_seqData);
		}
		else
		{
			m_gameplayMgr.m_StartSequence = 1;
			m_gameplayMgr.StartGameplay(null);
		}
	}

    public override void Update()
    {
        base.Update();

        // handlePause toggles, so the same button both pauses and resumes depending on the shared
        // isPause flag.
        if (m_inputManager.getButtonDown(GameButton.Pause))
        {
            handlePause();
        }
	}
	
	public virtual void FixedUpdate()
	{
	}

	public virtual void EndLevel()
	{
        // Repeated calls return here, so gameplay is ended once and only one end-menu coroutine is
        // started.
        if (hasEnded)
        {
            return;
        }

        hasEnded = true;

        m_gameplayMgr.EndGameplay();

        // GUI and input are switched off so the player cannot act during the delay before the end
        // menu.
        GameManager.guiManager.Enabled = false;
        if (m_inputManager != null)
        {
            m_inputManager.Enabled = false;
        }

        StartCoroutine(ShowGamePlayMenu());
	}

	public virtual void ExitLevel()
	{
        Debug.Log("Exiting level : " + hasEnded);
        // Once the level has ended, by EndLevel or a pause-menu action, ExitLevel neither tears
        // down again nor asks GameManager for the next level.
        if (hasEnded)
		{
			return;
		}

        OnGameLevelEnd();

        GameManager.gameManager.OnLevelComplete(m_nextLevel);
    }
	
	public virtual void OnGameLevelEnd()
	{
		// Setting hasEnded here also makes later EndLevel, ExitLevel and OnApplicationPause calls
		// return early.
		hasEnded = true;
		m_inputManager.Enabled = false;
		
		m_levelUICamera.enabled = false;
		
		if(soundManager!=null)
		{
			soundManager.Mute();
		}

        if (m_gameManager.m_adAdapter != null)
        {
            m_gameManager.m_adAdapter.SendMessage("ResumeRefresh", SendMessageOptions.DontRequireReceiver);
        }

		GameManager.fadeManager.CancelAllFades();

        GameManager.guiManager.EndLevel();
        Assets.CoverSystem.CoverSystem.CoverUser.Detection.CoverDetector.ResetCoverObjectsCache();
    }

	public virtual void OnApplicationPause(bool pause)
	{
        // No automatic pause after the level has ended or while pause pages, including the end
        // menu, are already displayed.
        if (hasEnded || m_pauseScreen.isDisplayed)
		{
			return;
		}
		// Only the move into the background pauses; coming back (pause false) does not resume, so
		// the player resumes from the pause screen.
		if (pause == true && m_gameManager.isPause == false && m_gameplayMgr.canPauseOnApplicationResume == true)
		{
			Debug.Log("Can pause on Application Resume");
			handlePause();
		}
	}

    public override void Pause()
    {
        if (m_gameManager.m_adAdapter != null)
        {
            m_gameManager.m_adAdapter.SendMessage("ResumeRefresh", SendMessageOptions.DontRequireReceiver);
        }
    }

    public override void Resume()
    {
        if (m_gameManager.m_adAdapter != null)
        {
            m_gameManager.m_adAdapter.SendMessage("PauseRefresh", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Sealed to true, so the CanPause checks in handlePause and showEndGamplayMenu always pass for
    /// gameplay levels.
    /// </summary>
    public sealed override bool CanPause()
    {
        return true;
    }

    public override LevelData getSaveData()
	{
		// A new LevelData is built on each call, pairing the current sequence id with the gameplay
		// manager's own save data.
		m_lvlData = new LevelData();
		
		m_lvlData.m_SequenceId = m_gameplayMgr.currentSequenceId;
		m_lvlData.m_seqData = m_gameplayMgr.getSaveData();
		
		return m_lvlData;
	}
	
	public override LevelData getCheckpointSaveData()
	{
		// The last checkpoint's data, null before the first checkpoint.
		LevelData currSequenceCheckpointData = m_gameplayMgr.CheckpointSequenceData;

		return currSequenceCheckpointData;
	}
	
	public override bool setLoadData(LevelData a_loadData)
	{
		return base.setLoadData(a_loadData);
	}

	#region Pause Stuff
	private void handlePause()
	{
        // The shared m_gameManager.isPause flag chooses between the pause branch and the resume
        // branch.
        if (!m_gameManager.isPause)
        {
            if (CanPause())
            {
                
                m_inputManagerBeforePause = m_inputManager.Enabled;

                soundManager.Mute();
                SetUICamera(m_pauseScreen.m_pauseCamera);

                m_pauseScreen.DisplayPages(this.gameObject, false);
                // The scale is saved before it is zeroed; reversing these two lines would save 0
                // and resume at 1.
                m_timeScaleBeforePause = Time.timeScale;
                Time.timeScale = 0;

                m_gameManager.isPause = true;

                Pause();
            }
        }
        else
        {
            Debug.Log("Resuming");

            SetUICamera(m_levelUICamera);

            soundManager.Unmute();

            // Example: paused at 0.5 resumes at 0.5. If the end menu froze time without saving a
            // scale, the value saved by the last pause is used, or 1 if that value is 0.
            if (m_timeScaleBeforePause > 0.0f)
            {
                Time.timeScale = m_timeScaleBeforePause;
            }
            else
            {
                Time.timeScale = 1.0f;
            }

            m_pauseScreen.HidePages();

            m_gameManager.isPause = false;

            Resume();
        }
    }

    IEnumerator ShowGamePlayMenu()
    {
        yield return new WaitForSeconds(m_showEndScreenDelay);
        showEndGamplayMenu();
    }

    /// <summary>
    /// Shows the pause pages in their end-of-level mode (second argument true, where handlePause
    /// passes false). It freezes time without saving the previous time scale.
    /// </summary>
    protected void showEndGamplayMenu()
    {
        // The end menu uses GameManager's pause camera rather than the pause screen's
        // m_pauseCamera that handlePause switches to.
        SetUICamera(GameManager.gameManager.m_PauseUICamera);
       
        if (m_gameManager.m_adAdapter != null)
        {
            m_gameManager.m_adAdapter.SendMessage("ResumeRefresh", SendMessageOptions.DontRequireReceiver);
        }

        if(CanPause())
        {
            Time.timeScale = 0;
            soundManager.Mute();
            m_pauseScreen.DisplayPages(this.gameObject, true);

            m_gameManager.isPause = true;
        }
    }

	public void OnLoadGame()
	{
        TELSALIA.Utilities.Assert("On Pause Load");
	}
	
	public void OnOptions()
	{
        TELSALIA.Utilities.Assert("OnPauseOption");
	}
	
	public void OnQuitGame()
	{
        // hasEnded is set first so that automatic pausing and ExitLevel do nothing while the level
        // is torn down.
        hasEnded = true;
        TELSALIA.Utilities.Assert("OnPauseQuit");
		
		// A paused game is resumed through handlePause, which hides the pages and restores time;
		// otherwise time is simply set to 1, so the next level does not start frozen.
		if(m_gameManager.isPause == true)
		{
			handlePause();
		}
		else
		{
			Time.timeScale = 1.0f;
		}
        OnGameLevelEnd();
        GameManager.gameManager.QuitLevel();
    }

	public void OnRestartCheckpoint()
	{
		TELSALIA.Utilities.Assert("OnPauseRestartCheckpoint");
		hasEnded = true;
		if(m_gameManager.isPause == true)
		{
			handlePause();
		}
		else
		{
			Time.timeScale = 1.0f;
		}
        OnGameLevelEnd();
        TELSALIA.Utilities.Assert("Will try to start from Checkpoint : "+m_gameplayMgr.CheckpointSequenceData.m_SequenceId);
		// The level restarts from the gameplay manager's last checkpoint data rather than from
		// sequence 1.
		GameManager.gameManager.RestartLevel(m_gameplayMgr.CheckpointSequenceData);
	}

	public void OnRestartLevel()
	{
        hasEnded = true;
        soundManager.Mute();
        TELSALIA.Utilities.Assert("OnPauseRestartLevel");

		if(m_gameManager.isPause == true)
		{
			handlePause();
		}
		else
		{
			Time.timeScale = 1.0f;
		}

        OnGameLevelEnd();
        // Null restart data leads StartLevel to begin again at sequence 1.
        GameManager.gameManager.RestartLevel(null);
	}

	public void OnResumeGame()
	{
        TELSALIA.Utilities.Assert("OnPauseResume");
		// Resumes only when paused; otherwise time scale is just set to 1.
		if (m_gameManager.isPause == true)
		{
			handlePause();
		}
		else
		{
			Time.timeScale = 1.0f;
		}
	}
	
	private void OnSaveGame()
	{
        TELSALIA.Utilities.Assert("OnPauseSave");
	}
	#endregion
}
