/*
 * Starts the shooting section. It relocates the player, draws the weapon, turns on the target HUD
 * with snapping and asks the level manager to play its shooting state. It enables input, Pause,
 * Fire1, movement and the GUI, and arms the barrels. It destroys the previous cutscene actors and
 * the listed early objects, and turns off the colliders under m_objectWithMeshColliders. The
 * sequence ends only through TriggerSequenceEnd, which passes its result on.
 */
using UnityEngine;
using System.Collections;

public class Lvl6_1_Seq13 : TPSGameplaySequence 
{
	public BarrelExplosion_Trigger[] barrels;
	public GameObject m_prevCutsceneActors;
	public TutorialMassageManager tutMan;
	public Transform m_flyCamTarget;
	public float m_flyTime;
	public GameObject[] m_objectsToDeleteOnStart;
	public GameObject m_objectWithMeshColliders;
	
	public Lvl6_1_Seq13( )
	{
	
	}
	
	public override void  SequenceStart (SequenceData a_seqData)
	{
		base.SequenceStart ( a_seqData);
		relocatePlayer();

		TPSController._state.m_weaponManager.ToggleHolstering(false);
		TPSController._state.m_playerTargetHud.isActive = true;
		TPSController._state.m_playerTargetHud.snappingActive = true;
		
		// DontRequireReceiver keeps this quiet if the level manager has no PlayShooting method.
		GameManager.levelManager.SendMessage( "PlayShooting" , SendMessageOptions.DontRequireReceiver );
		
		// enable input
		InputManager inputManager = GameManager.inputManager;
		inputManager.Enabled = true;
		inputManager.setButtonState( GameButton.Pause , true );
		inputManager.setButtonState( GameButton.Fire1 , true);
		inputManager.setAxisState( GameJoystick.Movement , true );
		
		GameManager.guiManager.Enabled = true;
		
		// active barrels
		if ( barrels != null)
		{
			for ( int i = 0; i < barrels.Length; i++ )
			{
				// Only barrels flagged active here can react, so the barrels stay harmless until
				// this point.
				barrels[i].isActive = true;
			}
		}
		
		// destrory deactive stuff.
		if ( m_prevCutsceneActors != null)
			MonoBehaviour.Destroy( m_prevCutsceneActors );
		
		// also handle ground colliders
		StartCoroutine ( "DestroyEarlyColliders");
		// Both coroutines do all their work inside StartCoroutine, before their single yield.
		StartCoroutine( "DisableMeshColliders");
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
		m_gmpyManager.SequenceResult( result );
	}
	
	private IEnumerator DestroyEarlyColliders()
	{
		// An empty array skips the loop, and nothing is destroyed.
		int length = m_objectsToDeleteOnStart.Length;
		if ( length > 0 )
		{
			for ( int i = 0; i < length; i++ )
			{
				MonoBehaviour.Destroy( m_objectsToDeleteOnStart[i] );
			}
		}
		yield return 0;
	}
	
	// disables mesh colliders in order to optimize performance
	// because collision detection of mesh colliders is slow and the ground environment has 
	// a lot of meshes
	private IEnumerator DisableMeshColliders()
	{
		if ( m_objectWithMeshColliders != null )
		{
			// Finds colliders of every type, not only mesh colliders, on the root and its active
			// children. Lvl6_1_Seq14 turns them back on in its SequenceEnd.
			Collider[] colliders = m_objectWithMeshColliders.GetComponentsInChildren<Collider>();
			foreach ( Collider childCollider in colliders  )
			{
				childCollider.enabled = false;
			}
		}
		yield return 0;
	}
}
