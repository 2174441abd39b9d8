using UnityEngine;
using System.Collections;


//This will be called when the fade routine has completed.
public delegate void OnFadeCompleteHandler(FadeType fadeType) ;

//This class will be responsible for fading the screen in and out smoothly. 
//You can use it for things like transitions between areas and restarting levels. 
public class FadeManager : MonoBehaviour 
{
	public LayerMask m_fadeLayer;
	//the color to fade to 
	public Color m_fadeColor = Color.white; 
	
	//how long the fade routine should last if the client doesn't specify
	public float m_fadeLength = 1.5f; 

	FadeState m_state = FadeState.NoFade;
	
	/* The time of the last fade. This is used to determine how fast to fade the image */
	private float _time; 


	private GameObject m_fadeObject;
	private GUITexture m_fadeTexture;
	private OnFadeCompleteHandler m_currentFadeHandler;
	
	private GameManager m_gameManager;


	/* At the time of the constructor, you can't guarantee that the required components are 
	 * going to be created. */
	// Use this for initialization
	void Awake () 
	{
		m_gameManager = GameManager.gameManager;
	}
	//Perform a fade in / fade out
	bool isActive = false;
	FadeType m_currentFadeType;
	bool queuedFade = false;
	OnFadeCompleteHandler m_queuedFadeHandler;
	Color color;
	public bool isFading{
		get{ 
			return (m_state == FadeState.NoFade) ? false : true;
		}
	}
	static GameObject m_blackScreen;
	
	/// <summary>
	/// Only one fade can wait behind the running one; further requests, or a repeat of the running
	/// fade type, are dropped.
	/// </summary>
	public void StartFade(FadeType a_fadeType, OnFadeCompleteHandler a_handler = null, bool a_blackOut = false)
	{
		TELSALIA.Utilities.Assert("Start Fading!");
		if(isActive)
		{
			if(queuedFade)
			{
				return;
			}
			
			if(a_fadeType == m_currentFadeType)
			{
				return;
			}
			
			queuedFade = true;
			m_queuedFadeHandler = a_handler;
			return;
		}
		
		// The fader camera and texture are built lazily and kept until a fade out ends with
		// nothing queued, or until CancelAllFades.
		if(m_fadeObject== null)
		{
			// A 1x1 texture in m_fadeColor, stretched by the GUITexture, covers the whole screen.
			Texture2D texture = new Texture2D(1,1);
			
			texture.SetPixel(0,0, m_fadeColor);
			texture.Apply();
			
			m_fadeObject = new GameObject("Fader");
			
			m_fadeObject.transform.parent = transform;
			m_fadeObject.layer = LayerMask.NameToLayer("ScreenEffects");
			
			
			// Depth 90 draws this camera over lower-depth cameras, and clearing only depth keeps
			// the scene beneath visible.
			Camera cam = m_fadeObject.AddComponent<Camera>();
			cam.depth = 90;
			cam.cullingMask = m_fadeLayer.value;
			cam.clearFlags = CameraClearFlags.Depth;
			
			m_fadeTexture = m_fadeObject.AddComponent<GUITexture>() as GUITexture;
			
			// GUITexture positions are in viewport space, so 0.5,0.5 is the screen centre.
			m_fadeObject.transform.position = new Vector3(0.5f,0.5f,1000);
			
			m_fadeObject.guiTexture.texture = texture;
			
			color = m_fadeTexture.color;
			if(a_fadeType == FadeType.FadeIn)
			{
				color.a = 0;
				m_fadeTexture.color = color;		
			}
		}
		
		m_currentFadeType = a_fadeType;
	
		// Starting alpha: a fade in rises from 0, a fade out falls from 1.
		if(m_currentFadeType == FadeType.FadeIn)
		{
			color.a = 0;
		}
		else if (m_currentFadeType == FadeType.FadeOut)
		{
			color.a = 1;
		}
		
	
		// Resetting the timer restarts the ramp, so the new fade always lasts the full
		// m_fadeLength.
		_time = 0.0f;
		m_currentFadeHandler = a_handler;
	
		isActive = true;
	}
	
	/// <summary>
	/// Stops any running or queued fade and removes the fader at once, without calling the
	/// completion handler.
	/// </summary>
	public void CancelAllFades()
	{
		isActive = false;
		queuedFade = false;
		m_state = FadeState.NoFade;
		
		Destroy(m_fadeTexture);
		Destroy (m_fadeObject);
		
		m_fadeTexture = null;
		m_fadeObject = null;
	}
	
	bool checkFade(FadeType a_fadeType)
	{
		if(a_fadeType == FadeType.FadeIn)
		{
			if(m_state != FadeState.Faded && m_state != FadeState.FadingIn)
			{
				return true;
			}
		}
		else if (a_fadeType == FadeType.FadeOut)
		{
			if(m_state != FadeState.FadingOut)
			{
				return true;
			}
		}
		
		return false;
		
		
	}
	/// <summary>
	/// Time only advances while the game manager is not paused, so a pause holds the fade where it
	/// is.
	/// </summary>
	void Update()
	{
		if(!isActive || m_gameManager.isPause)
		{
			return;
		}
		
		if(m_currentFadeType == FadeType.FadeIn)
		{
			m_state = FadeState.FadingIn;
			if(_time < m_fadeLength)
			{
				_time += Time.deltaTime;
				// Alpha follows elapsed time, e.g. m_fadeLength 1.5 and _time 0.75 gives 0.5.
				color.a = Mathf.InverseLerp(0.0f, m_fadeLength, _time);
				m_fadeTexture.color = color;
				
			}
			else
			{
				// A finished fade in leaves the screen covered and keeps the fader so a fade out
				// can follow.
				m_state = FadeState.Faded;
				isActive = false;
				if(m_currentFadeHandler != null)
				{
					m_currentFadeHandler(FadeType.FadeIn);
				}
				if(queuedFade)
				{
					handleQueuedRequest();
				}
				
			}
		}
		else if (m_currentFadeType == FadeType.FadeOut)
		{
			m_state = FadeState.FadingOut;
			if(_time < m_fadeLength)
			{
				
				
				_time += Time.deltaTime;
				// Reversed bounds count alpha down from 1 to 0 over m_fadeLength.
				color.a = Mathf.InverseLerp(m_fadeLength, 0.0f, _time);
				
				if(m_fadeTexture!=null)
				{
					m_fadeTexture.color = color;
				}
				
			}
			else
			{
				m_state = FadeState.NoFade;
				isActive = false;
				if(m_currentFadeHandler != null)
				{
					m_currentFadeHandler(FadeType.FadeOut);
				}
				
				// Runs after the handler, so a fade the handler starts is queued or replaces the
				// current one before cleanup.
				handleQueuedRequest();
				
				
				
			}
		}
		
		
	}
	
	/// <summary>
	/// With nothing queued the fader is destroyed; otherwise the opposite fade starts from the
	/// matching alpha, with the handler given when it was queued.
	/// </summary>
	void handleQueuedRequest()
	{
		if(!queuedFade)
		{
			Destroy(m_fadeTexture);
			Destroy (m_fadeObject);
			m_fadeTexture = null;
			m_fadeObject = null;
		}
		else
		{
			if(m_state == FadeState.Faded)
			{
				m_currentFadeType = FadeType.FadeOut;
				color.a = 1;
			}
			else
			{
				m_currentFadeType = FadeType.FadeIn;
				color.a = 0;
			}
			_time = 0;
			isActive = true;
			queuedFade = false;
			m_currentFadeHandler = m_queuedFadeHandler;
			m_queuedFadeHandler = null;
		}
	}
	
	
	IEnumerator Fade(FadeType a_fadeType, bool a_blackOut = false)
	{
		
		Color color = m_fadeTexture.color; 
		
		//Fade In
		if(a_fadeType == FadeType.FadeIn)
		{
			m_state = FadeState.FadingIn;
			
			color.a = 0;
			while(_time < m_fadeLength)
			{
				_time += Time.deltaTime; 

		        color.a = Mathf.InverseLerp(0.0f, m_fadeLength, _time); 
				
				m_fadeTexture.color = color;
				
				
				yield return 0; 
				
			}
			m_state = FadeState.Faded;
			
		}
		//Fade Out
		else if (a_fadeType == FadeType.FadeOut)
		{
			
			m_state = FadeState.FadingOut;
			color.a = 1;
			while(_time < m_fadeLength)
			{
				_time += Time.deltaTime;

				color.a = Mathf.InverseLerp(m_fadeLength, 0.0f, _time);
				
				if(m_fadeTexture!=null)
				{
					m_fadeTexture.color = color;
				}
				
				
				yield return 0;
			}
			m_state = FadeState.NoFade;
		}
		
	
		Destroy(m_fadeTexture);
		Destroy (m_fadeObject);
		
		m_fadeTexture = null;
		m_fadeObject = null;
		
	}
	
	
	/// <summary>
	/// A separate solid black camera at depth 95, drawn above the fader's depth 90, stays until
	/// HideBlackScreen.
	/// </summary>
	public void ShowBlackScreen()
	{
		// An earlier black screen is removed first, so the static reference holds the only one.
		HideBlackScreen();
		m_blackScreen = new GameObject("DeathBlack");
		Camera cam = m_blackScreen.AddComponent<Camera>();
		cam.depth = 95;
		cam.cullingMask = 0;
		cam.clearFlags = CameraClearFlags.SolidColor;
		cam.backgroundColor = Color.black;
	}
	public void HideBlackScreen()
	{
		if(m_blackScreen != null)
		{
			Destroy(m_blackScreen);
			m_blackScreen = null;
		}
	}
}
