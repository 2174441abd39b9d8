/*
 * Runs the opening of the level. It holsters the weapon, clears the nav arrow, turns off input,
 * Fire1, Pause and the target HUD, and covers the screen with a black overlay. It then starts the
 * intro clip and the wave sound, and runs a coroutine that fades a chapter image in, holds it and
 * fades it out. Update counts m_delayTime down to report success. SequenceEnd destroys the overlay
 * that putBlackScreen built.
 */
using UnityEngine;
using System.Collections;

public class Lvl6_1_Seq1 : TPSGameplaySequence 
{
	public AudioSource m_introSound;
	public AudioClip m_introClip;
	public AudioSource m_waveSound;
	
	private GameObject m_fadeObject;
	private GUITexture m_fadeTexture;
	
	// delay after which level is completed 
	public float m_delayTime = 8.0f;
	
	// chapter parameters
	private bool m_showChapter = false;
	private float m_chapterAlpha = 0.0f;
	public float m_chapterShowDelay;
	public float m_chapterOnTime;
	public float m_chapterFadeTime;
	public Rect m_chapterPosition;
	public Texture2D m_chapterImage;
	
	public Lvl6_1_Seq1()
	{
	
	}
	
	public override void  SequenceStart (SequenceData a_seqData)
	{
		// call parent
		base.SequenceStart ( a_seqData);
		
		// holster weapons
		TPSController._state.m_weaponManager.ToggleHolstering(true);
		
		// hide nav arrow
		((LevelManager_6_1)GameManager.levelManager).navArrow.removeTarget();
		
		// disable player
		GameManager.inputManager.Enabled = false;
		GameManager.inputManager.setButtonState( GameButton.Fire1 , false );
		TPSController._state.m_playerTargetHud.isActive = false;
		GameManager.inputManager.setButtonState( GameButton.Pause , false );
		
		// fade in
		putBlackScreen();
		
		// init sounds
		HypeSoundManager.PlayAndDestroy( m_introClip , transform , SoundType.BG , true );
		m_waveSound.Play();
		
		// start chapter cor
		m_chapterPosition.y = Screen.height - m_chapterPosition.y;
		// The flip above measures the inspector y from the bottom of the screen. On a
		// 768-pixel-high screen, y = 200 puts the image's top edge at 568. The coroutine is
		// started by its name.
		StartCoroutine( "showChapter");
	}
	
	void Update()
	{
		if ( !m_isActive)
		{
			return;
		}
		
		// The countdown starts from the inspector value. At 60 fps, the default 8 seconds takes
		// about 480 frames before success is reported.
		m_delayTime -= Time.deltaTime;
		if ( m_delayTime <= 0.0f )
		{
			m_gmpyManager.SequenceResult( true );
		}
	}
	
	void OnGUI()
	{
		if ( !m_showChapter )
		{
			return;
		}
		
		// Only alpha is changed, so the chapter image keeps its own colours while the coroutine
		// fades it.
		Color c = GUI.color;
		c.a = m_chapterAlpha;
		GUI.color = c;
		
		GUI.DrawTexture( m_chapterPosition ,  m_chapterImage );
	}
	
	public override void  SequenceEnd ()
	{
		// The 1x1 texture was made at runtime and is destroyed on its own, because destroying its
		// GameObject does not free it.
		MonoBehaviour.Destroy ( m_fadeTexture.texture );
		MonoBehaviour.Destroy ( m_fadeTexture );
		MonoBehaviour.Destroy( m_fadeObject );
	}
	
	public override void  SequencePause ()
	{
		
	}
	
	public override void  SequenceResume ()
	{
		
	}
	
	public override void  SequenceStartFromScratch (UnityEngine.Object a_gameData)
	{
		
	}
	
	public override void  TriggerSequenceEnd (bool result)
	{
		
	}
	
	public override SequenceData getSaveData ()
	{
		SequenceData data = new SequenceData();
		return data;
	}
	
	private void  playSoundAndDestroy ()
	{
		
	}
	
	private void putBlackScreen()
	{
		// A single black pixel, uploaded by Apply, is enough because the GUITexture stretches it.
		Texture2D tx = new Texture2D( 1 , 1 );
		tx.SetPixel(0, 0, Color.black );
		tx.Apply();
		
		m_fadeObject = new GameObject("Seq1_Black");
		m_fadeObject.transform.parent = this.transform;
		
		m_fadeTexture = m_fadeObject.AddComponent<GUITexture>();
		// A GUITexture positions itself in viewport units, so (0.5, 0.5) is the screen centre. The
		// new object's scale of 1 makes it span the whole screen. The high z draws it above other
		// GUI textures.
		m_fadeObject.transform.position = new Vector3( 0.5f , 0.5f , 1000.0f );
		m_fadeObject.guiTexture.texture = tx;
	}
	
	private IEnumerator showChapter()
	{
		yield return new WaitForSeconds( m_chapterShowDelay );
		
		m_showChapter = true;
		m_chapterAlpha = 0.0f;
		// Alpha rises once per frame through CrossFadeUp until it reads exactly 1.0. It holds for
		// m_chapterOnTime, then falls the same way to exactly 0.
		while ( m_chapterAlpha != 1.0f  )
		{
			m_chapterAlpha = TELSALIA.AnimUtilities.CrossFadeUp( m_chapterAlpha , m_chapterFadeTime );
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds( m_chapterOnTime );
		while ( m_chapterAlpha != 0.0f  )
		{
			m_chapterAlpha = TELSALIA.AnimUtilities.CrossFadeDown( m_chapterAlpha , m_chapterFadeTime );
			yield return new WaitForEndOfFrame();
		}
		// Clearing the flag stops OnGUI from drawing the image.
		m_showChapter = false;
	}
}
