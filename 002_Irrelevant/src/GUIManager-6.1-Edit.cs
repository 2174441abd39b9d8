using UnityEngine;
using System.Collections;

/// <summary>
/// GUI overlay: message delegates draw even when disabled, level GUI delegates only when Enabled,
/// and none while paused.
/// </summary>
public class GUIManager : MonoBehaviour 
{

	private bool m_enabled = false;
	public bool Enabled
	{
		get{ return m_enabled; }
		set{ m_enabled = value; }
	}
	
	//checkpoint image display params
	public Texture2D m_checkpointText;
	public float m_checkpointDisplayTime;
	private bool m_checkpointShown = false;
	private Rect m_checkPointRect;
	
	//each level script can set delegates to draw gui
	public DrawGUIHandler DrawGUI;
	public DrawGUIHandler DrawMessages;
	
	//camera for gui drawing
	private Camera m_currentUICamera;
	
	//fades
	private FadeType m_fadeType;
	private float m_alpha;
		
	//ui game events
	private bool m_clearEvent = false;
	
	//conversion units
	public float UI_SCALE = 1.0f;
	public float UI_DEFAULT_WIDTH = 1024.0f;
	public float UI_DEFAULT_HEIGHT = 768.0f;
	
	public float UI_ASPECT_XSCALE = 1.0f;

	public float IPHONE3GS_UI_SCALE = 2.0f;
	public float IPAD_UI_SCALE = 1.0f;
	public float IPHONE4G_UI_SCALE = 1.2f;
	
	private GameManager m_gameManager;
	public float m_FadeTime = 1.0f;

	void Awake()
	{
		m_gameManager = GameManager.gameManager;
		
		// in order to make all the UI behave the same no matter if the iphone is 3g or 4g We have to
		// normalize it.
		// it seems to be in 480x320 and 960x640 formats respectively.
		// so they differ in aspect :D 
		
		UI_ASPECT_XSCALE = ((float)Screen.width /(float) Screen.height) / (UI_DEFAULT_WIDTH/UI_DEFAULT_HEIGHT);
		
		// Pixels in the 1024-wide layout per screen pixel, e.g. 1024/480 is about 2.13 on a
		// 480-wide screen.
		UI_SCALE = UI_DEFAULT_WIDTH/Screen.width;

		// inintialize checkpoint rect
		m_checkPointRect = new Rect(0,0,0,0);
		// Places the checkpoint image flush against the bottom-right corner at screen scale.
		m_checkPointRect.x = Screen.width - (m_checkpointText.width/UI_SCALE);
		m_checkPointRect.y = Screen.height - (m_checkpointText.height/UI_SCALE);
		m_checkPointRect.width = m_checkpointText.width/UI_SCALE;
		m_checkPointRect.height = m_checkpointText.height/UI_SCALE;

	}

	void Update()
	{
		if ( !m_enabled )
			return;
		handleFade();
	}

	/// <summary>
	/// Moves m_alpha toward 1 for FadeIn or toward 0 otherwise and stops at the limit; it only runs
	/// while Enabled.
	/// </summary>
	void handleFade()
	{
		// get alphas for fadein and fadeout
		if ( m_fadeType == FadeType.None )
			return;
		
		if ( m_fadeType == FadeType.FadeIn )
		{
			m_alpha = TELSALIA.AnimUtilities.CrossFadeUp( m_alpha , m_FadeTime );
			if ( m_alpha >= 1.0f )
			{
				m_fadeType = FadeType.None;
			}
		}else
		{
			m_alpha = TELSALIA.AnimUtilities.CrossFadeDown( m_alpha , m_FadeTime );
			if ( m_alpha <= 0.0f)
			{
				m_fadeType = FadeType.None;
			}
		}
	}
	
	void  OnGUI()
	{
		if ( m_gameManager.isPause )
		{
			return;
		}
		
		// first draw the messages list;
		Event evt = Event.current;
		System.Delegate[] delegates;
		
		
		// Drawn only on Repaint so each delegate paints once per frame rather than once per GUI
		// event.
		if ( DrawMessages != null && evt.type == EventType.Repaint )
		{
			delegates = DrawMessages.GetInvocationList();
			for ( int i = 0 , len = delegates.Length ; i < len ; ++i )
			{
				// Each delegate's GUI.color changes are undone so tints never carry over into the
				// next one.
				Color origColor = GUI.color;
				delegates[i].DynamicInvoke(new object[]{evt } );
				GUI.color = origColor;
			}
		}
		
		if ( !m_enabled )
		{
			return;
		}
		
		if ( DrawGUI != null && evt.type == EventType.Repaint )
		{
			delegates = DrawGUI.GetInvocationList();
			
			for ( int i = 0 , len = delegates.Length; i < len ; ++i )
			{
				Color origColor = GUI.color;
				delegates[i].DynamicInvoke(new object[]{evt } );
				GUI.color = origColor;
			}
		}
	}
	
	public void  StartLevel ()
	{
		m_fadeType = FadeType.None;
		m_currentUICamera = null;
		
		try
		{	
			// get current gamelevel's camera;
			GameLevel l = GameManager.levelManager as GameLevel;
			m_currentUICamera = l.m_levelUICamera;
		}catch ( System.Exception e)
		{
		
		}
	}

	public void  EndLevel ()
	{
		m_fadeType = FadeType.None;
		m_enabled = false;
		DrawGUI = null;
		DrawMessages = null;
	}
	
	
	public void  ShowGUI (  )
	{
		m_fadeType = FadeType.FadeIn;
	}
	
	public void  HideGUI (  )
	{
		m_fadeType = FadeType.FadeOut;
	}
	
	/// <summary>
	/// Ignored while a checkpoint is already on screen, so repeated calls do not stack timers.
	/// </summary>
	public void  ShowCheckpointInfo ()
	{
		if ( !m_checkpointShown)
		{
			StartCoroutine( DisplayCheckpoint() ); 
		}
	}
	
	IEnumerator DisplayCheckpoint()
	{
		m_checkpointShown = true;
		DrawMessages += CheckpointHandler;
	
		yield return new WaitForSeconds( m_checkpointDisplayTime );
		
		DrawMessages -= CheckpointHandler;
		m_checkpointShown = false;
	}
	
	private void CheckpointHandler( Event evt )
	{
		GUI.DrawTexture(m_checkPointRect, m_checkpointText);
	}
}
