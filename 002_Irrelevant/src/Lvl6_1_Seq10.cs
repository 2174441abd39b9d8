/*
 * Opens the hut gate by turning its pivot 92 degrees about up and moves the player into place. It
 * fades sound effects in, turns GUI, input and movement back on, and queues three tutorial
 * messages. Update reports success once m_timeToWait seconds have passed.
 */
using UnityEngine;

public class Lvl6_1_Seq10 : TPSGameplaySequence 
{
	public TutorialMassageManager tutMan;
	public Transform hutGatePivot;
	
	// time after which the sequence is completed
	public float m_timeToWait = 15.0f;
	
	public Lvl6_1_Seq10( )
	{
	
	}
	
	public override void  SequenceStart (SequenceData a_seqData)
	{
		base.SequenceStart ( a_seqData);
		
		// open the hut gate
		hutGatePivot.Rotate( Vector3.up , 92.0f );
		relocatePlayer();
		
		HypeSoundManager soundManager = (GameManager.levelManager as GameLevel).soundManager;
		soundManager.SFX_Fade( FadeType.FadeIn , false );
		
		// enable player
		GameManager.guiManager.Enabled = true;
		GameManager.inputManager.Enabled = true;
		GameManager.inputManager.setAxisState( GameJoystick.Movement , true );
		
		// Message ids 10, 11 and 12 are queued in that order.
		tutMan.AddMessage( 10 );
		tutMan.AddMessage( 11 );
		tutMan.AddMessage( 12 );
	}
	
	public override void  SequenceEnd ()
	{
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
	
	void Update()
	{
		if ( !m_isActive )
		{
			return;
		}
		
		// With the default 15 seconds, success comes about 15 seconds after the sequence becomes
		// active.
		m_timeToWait -= Time.deltaTime;
		if ( m_timeToWait <= 0.0f )
		{
			m_gmpyManager.SequenceResult( true );
		}
	}
}
