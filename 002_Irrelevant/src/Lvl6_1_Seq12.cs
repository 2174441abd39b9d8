/*
 * Gives the player back the GUI, firing, the drawn weapon and the target HUD, and points the nav
 * arrow at a_navTarget. When m_Player enters a sequence trigger, input is turned off and the
 * player is snapped to m_jumpLocation. A BaseAnimationProvider then plays the jump clip. Update
 * waits until the clip is past 90%, removes that provider and places the player at the toe bone
 * before reporting success. While m_playerJumping is set, trigger enter and exit do nothing.
 */
using UnityEngine;

public class Lvl6_1_Seq12 : TPSGameplaySequence 
{
	private bool m_atTrigger = false;
	private bool m_playerJumping = false;
	public GameObject m_Player;
	public Transform m_jumpLocation;
	public AnimationClip m_jumpAnimation;
	private BaseAnimationProvider animProvider;
	public Transform a_navTarget;
	
	public Lvl6_1_Seq12( )
	{
	
	}
	
	public override void  SequenceStart (SequenceData a_seqData)
	{
		base.SequenceStart ( a_seqData);

		GameManager.guiManager.Enabled = true;
		GameManager.inputManager.setButtonState( GameButton.Fire1 , true );
		TPSController._state.m_weaponManager.ToggleHolstering(false);
		TPSController._state.m_playerTargetHud.isActive = true;
		
		((LevelManager_6_1)GameManager.levelManager).navArrow.setTarget( a_navTarget );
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
	
	public override void  OnSequenceTriggerEnter (int a_triggerId, Collider a_collider)
	{
		base.OnSequenceTriggerEnter (a_triggerId, a_collider);
		
		// don't check for anything if we are jumping
		if ( this.m_playerJumping )
		{
			return;
		}
		
		// check if we have player in trigger
		if ( a_collider.gameObject == m_Player )
		{
			// Any trigger id counts. Only the collider belonging to m_Player itself starts the
			// jump.
			m_atTrigger = true;
			// disable input
			GameManager.inputManager.Enabled = false;
			// make jump animation
			JumpPlayer();
		}
	}
	
	public override void  OnSequenceTriggerExit (int a_triggerId, Collider a_collider)
	{
		base.OnSequenceTriggerExit (a_triggerId, a_collider);
		
		// don't check for anything if we are jumping
		if ( this.m_playerJumping)
		{
			return;
		}
		
		if ( a_collider.gameObject == m_Player )
		{
			m_atTrigger = false;
		}
	}
	
	void Update()
	{
		if ( !m_isActive )
		{
			return;
		}
		
		// return current animation to default
		if ( m_playerJumping && m_Player.animation[m_jumpAnimation.name].normalizedTime > 0.9f )
		{
			// revert to last provider;
			ProviderController.providerControl.RequestRevertToDefaultProvider();
			// The provider added in JumpPlayer is reverted first and then destroyed, so the player
			// does not keep a stale animation component.
			MonoBehaviour.Destroy( animProvider );
			// Moves the player to the right toe bone's world position plus 0.8 on y. A toe at (3,
			// 0.1, 5) gives (3, 0.9, 5).
			m_Player.transform.position = m_Player.transform.Find( "Main_J/Root/Hips/R_UpLeg/R_Leg/R_Foot/R_ToeBase").position  + new Vector3(0 , 0.8f , 0.0f );
			
			m_gmpyManager.SequenceResult( true );
		}
	}
	
	private void JumpPlayer()
	{
		// Set before the teleport below, so trigger callbacks caused by the move are ignored.
		m_playerJumping = true;
		
		m_Player.transform.position = m_jumpLocation.position;
		m_Player.transform.rotation = m_jumpLocation.rotation;
		
		animProvider = m_Player.AddComponent<BaseAnimationProvider>();
		animProvider.m_animClip = this.m_jumpAnimation;
		// The player's animation control is handed to the new provider, which plays
		// m_jumpAnimation.
		ProviderController.providerControl.RequestChangePlayerProvider(animProvider);
		
		((LevelManager_6_1)GameManager.levelManager).navArrow.removeTarget();
	}
	
	public override void  TriggerSequenceEnd (bool result)
	{
	}
}
