/*
 * Pause menu built on UIPageController, adding renderer visibility, the Pause game button and menu
 * audio. DisplayPages shows the pages and disables the Pause button. For a normal pause it starts
 * the pause music. For an end display it hides Resume and plays the dying sound first, and Update
 * starts the music once that sound stops. HidePages stops the music. The base controller calls
 * OnPagesHidden after the hide transition, which hides the renderers and re-enables Pause. The
 * checkpoint button appears only when a checkpoint is set, and the buttons below it move to the
 * matching heights.
 */
using UnityEngine;

public class PauseUIPageController : UIPageController
{
	public GameObject	m_pageParent;

	public GameObject m_resumeButton;

	public GameObject m_checkpointButton;
	public GameObject m_restartLevelButton;
	public GameObject m_optionsButton;
	public GameObject m_quitButton;

	/// <summary>
	/// For each button, x is its local y while the checkpoint button is shown and y is its local y
	/// while it is hidden.
	/// </summary>
	public Vector2 restartButtonState;
	public Vector2 optionsButtonState;
	public Vector2 quitButtonState;

	/// <summary>
	/// Filled once in Awake, so only renderers under m_pageParent at that time are toggled.
	/// </summary>
	Renderer[] childrenRenderers;

	public AudioSource[] m_menuSources;
	public AudioSource	 m_pauseBG;
	public AudioSource   m_dyingSfx;

	GameObject	m_fadeObject;
	GUITexture	m_fadeTexture;

	public bool isDisplayed = false;

	/// <summary>
	/// True while the dying sound plays. Update then starts m_pauseBG once that sound has stopped.
	/// </summary>
	bool m_playQueued;

	public override void Awake()
	{
		base.Awake();

		childrenRenderers = m_pageParent.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in childrenRenderers)
			r.enabled = false;
			
		foreach(AudioSource s in m_menuSources)
		{
			// Ignoring listener volume keeps menu sounds at their own volume when
			// AudioListener.volume is lowered.
			s.bypassEffects = true;
			s.ignoreListenerVolume = true;
		}
	}
	
	/// <summary>
	/// m_end marks an end display: no Resume button, and the dying sound plays before the pause
	/// music.
	/// </summary>
	public void DisplayPages(GameObject a_controls, bool m_end = false)
	{
		// Clears any wait left from an earlier display.
		m_playQueued = false;

		// The base call turns every page object on, so it runs before the buttons are hidden below.
		base.DisplayPages(a_controls);

		foreach(Renderer r in childrenRenderers)
			r.enabled = true;

		// Pause stays disabled until OnPagesHidden turns it back on.
		GameManager.inputManager.setButtonState(GameButton.Pause, false);
		Debug.Log("Pause button disabled");

		// do not display resume button if on a cutscene
		m_resumeButton.SetActiveRecursively(!m_end);

		// handle the dead player
		if(m_end)
		{
			handleDeadPlayer();
			m_dyingSfx.Play();
			m_playQueued = true;
		}
		else
		{
			m_pauseBG.Play();
		}

		checkForCheckpoint();

		isDisplayed = true;
	}

	public override void HidePages()
	{
		base.HidePages();
		m_pauseBG.Stop();
		// Removes the black overlay from putBlackScreen, if one exists.
		DestroyTextures();
		// Stops Update from starting the pause music after the menu closes.
		m_playQueued = false;
	}

	public override void OnPagesHidden()
	{
		foreach(Renderer r in childrenRenderers)
			r.enabled = false;

		isDisplayed = false;
		GameManager.inputManager.setButtonState(GameButton.Pause, true);
		Debug.Log("Pause button enabled");
	}

	void checkForCheckpoint()
	{
		// Expects the level manager to be a GameLevel, because the as cast gives null for any
		// other type.
		GameplayManager gpm = (GameManager.levelManager as GameLevel).m_gameplayMgr;

		if (!gpm.isCheckpointSet)
		{
			m_checkpointButton.SetActiveRecursively(false);

			// offset all the buttons to the up above
			Vector3 newPos = m_restartLevelButton.transform.localPosition;
			newPos.y = restartButtonState.y;
			m_restartLevelButton.transform.localPosition = newPos;

			newPos = m_optionsButton.transform.localPosition;
			newPos.y = optionsButtonState.y;
			m_optionsButton.transform.localPosition = newPos;

			newPos = m_quitButton.transform.localPosition;
			newPos.y = quitButtonState.y;
			m_quitButton.transform.localPosition = newPos;
		}
		else
		{
			m_checkpointButton.SetActiveRecursively(true);

			Vector3 newPos = m_restartLevelButton.transform.localPosition;
			newPos.y = restartButtonState.x;
			m_restartLevelButton.transform.localPosition = newPos;

			newPos = m_optionsButton.transform.localPosition;
			newPos.y = optionsButtonState.x;
			m_optionsButton.transform.localPosition = newPos;

			newPos = m_quitButton.transform.localPosition;
			newPos.y = quitButtonState.x;
			m_quitButton.transform.localPosition = newPos;
		}
	}

	void handleDeadPlayer()
	{
	}

  void putBlackScreen()
  {
    // A 1x1 black texture is enough because the GUITexture stretches it.
    Texture2D fadetexture = new Texture2D(1,1);
    fadetexture.SetPixel(0,0,Color.black);
    fadetexture.Apply();
    
    m_fadeObject = new GameObject("Seq1_Black");
    m_fadeObject.transform.parent = transform;
    m_fadeTexture = m_fadeObject.AddComponent<GUITexture>();
    // GUITexture positions use screen space from 0 to 1, so 0.5, 0.5 is the centre; z sets draw
    // order.
    m_fadeObject.transform.position = new Vector3(0.5f, 0.5f, 1000.0f);
    m_fadeObject.guiTexture.texture = fadetexture;
  }

  void DestroyTextures()
  {
    if (m_fadeTexture != null) 
      Destroy(m_fadeTexture);
    if (m_fadeObject != null)
      Destroy(m_fadeObject);
  }
  
  public override void Update()
  {
    base.Update();
    
    // Nothing happens here until DisplayPages has queued music behind the dying sound.
    if (!m_playQueued)
    	return;
    
    if (!m_dyingSfx.isPlaying)
    {
    	m_pauseBG.Play();
    	m_playQueued = false;
    }
  }
}
