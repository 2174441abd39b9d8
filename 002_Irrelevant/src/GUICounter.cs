/*
 * Counts down a mission timer set through SetTimeRemaining, writing m:ss to this object's GUIText
 * unless the game is paused. A background texture is drawn through GUIManager's DrawGUI event. The
 * timer starts paused until the paused setter clears it. At zero it stops the warning audio and
 * reports failure through isFailed.
 */
using UnityEngine;

public class GUICounter : MonoBehaviour 
{
	private float m_timeRemaining = 0;
    private bool m_showTimer = false;
	private bool m_failed = false;
	public bool mActive = false;
	public GUITexture someTexture = null;
	private string m_timeStr = string.Empty;
	private bool m_isPaused = true;
	public AudioSource m_timerAudio = null;
	public Texture2D m_timerBG = null;
	private bool m_playing = false;
	
	GUIManager guiManager;
	GameManager gameManager;
	public GUIText m_guitext;
	private Rect timerBGRect;
	private bool isActive = false;

	public bool paused {set { m_isPaused = value; }}
	public bool isFailed { get { return m_failed;} }

	// Use this for initialization
	void Start () 
	{
		gameManager = GameManager.gameManager;
		guiManager = GameManager.guiManager;
		guiManager.DrawGUI+=new DrawGUIHandler(DrawGUI);
		// The rectangle is centred using the texture's width but always has a fixed size of 128 by
		// 58.
		timerBGRect = new Rect((Screen.width-m_timerBG.width)/2.0f,1,128,58);
		m_guitext.pixelOffset = new Vector2(0,Screen.height-19 );
		isActive = true;
	}
	
	public void Activate(bool a_active){
		isActive = a_active;
	}
	
	// Update is called once per frame
	void Update ()
	{
        // The string is refreshed before the pause check, so it tracks the value even while the
        // timer is paused.
        ShowTime();
        if (m_isPaused)
            return;
        m_timeRemaining -= Time.deltaTime;
		if(m_timeRemaining < 0)
		{ 	
			m_timeRemaining = 0;
			m_timerAudio.Stop();
			m_failed = true;										// stop counter
		}
		// m_playing makes the warning sound start only once, the first frame below 30 seconds.
		if(m_timeRemaining < 30 && !m_playing)
		{
			m_timerAudio.Play();
			m_playing = true;
		}
		guiText.text = gameManager.isPause?string.Empty:m_timeStr;
		
	}

	void DrawGUI(Event evt){
		if(!isActive)return;
		GUI.DrawTexture(timerBGRect,m_timerBG);
	}
	
	public void SetTimeRemaining(float t)
	{
        m_timeRemaining = t;
	}
	
    public void ShowTime()
    {
		// For example, 75.9 truncates to 75, giving 1 minute and 15 seconds, shown as 1:15.
		int minutes = ((int)m_timeRemaining / 60);
        int seconds = ((int)m_timeRemaining % 60);

        if (!mActive)
        {
            m_timeStr = minutes + ":";
            m_timeStr += seconds.ToString("D2");
        }
        else
        {
            m_timeStr = string.Empty;
        }
        
	}
	
	public void Disable()
	{
		// The handler is unsubscribed before destruction, so GUIManager does not keep calling
		// DrawGUI on a destroyed object.
		guiManager.DrawGUI-=new DrawGUIHandler(DrawGUI);
		Destroy(guiText);
		Destroy(gameObject);
	}
	
}		
