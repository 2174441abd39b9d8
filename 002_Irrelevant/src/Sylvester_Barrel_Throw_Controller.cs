/*
 * Stages a boss sequence in which sylvester runs from a spawn point to a set position, then stands
 * and kicks barrels from one of two spawn points at random intervals. Start sets up the animation
 * layers, puts him at the spawn point, starts the run and switches the camera to the zoom
 * provider. Update moves him each frame until he arrives, then runs the kick timer. Barrels are
 * spawned as copies of the barrel prefab.
 */
using UnityEngine;

public class Sylvester_Barrel_Throw_Controller : MonoBehaviour {
	
	public GameObject sylvester;
	public Transform sylvesterSpqwnPosition;
	public Transform sylvesterPosition;
	
	public GameObject barrel;
	
	public GameObject[] spawnPositionOrder;
	
	private Object barrelClone;
	
	public float m_waitTimeRangeStart = 0.5f;
	public float m_waitTimeRangeEnd = 1.2f;
	
	private float m_currentWaitTime;
	
	public Lvl6_1_Seq16 m_parentSequence;
	
	public SylvesterZoomCameraProvider sylvesterZoomProvider;
	
	bool sylvetterInPosition = false;
	
	Vector3 direction;
	
	public Transform m_don;
	public Transform m_donSetupPosition;

    float moveSpeed = 6.0f;
	
	// Use this for initialization
	void Start () {
		sylvester.animation.Stop();
		
		// Idle sits on layer 1, while the kicks and the run sit on layer 2, so a kick or the run
		// takes priority over idle while it plays.
		sylvester.animation["Syl_idle"].wrapMode = WrapMode.Loop;
		sylvester.animation["Syl_idle"].layer = 1;
		
		sylvester.animation["Syl_Left_Leg_kick_Barralel"].wrapMode = WrapMode.Once;
		sylvester.animation["Syl_Left_Leg_kick_Barralel"].layer = 2;
		
		sylvester.animation["Syl_Right_Leg_kick_Barralel"].wrapMode = WrapMode.Once;
		sylvester.animation["Syl_Right_Leg_kick_Barralel"].layer = 2;
		
		sylvester.animation["Syl_run"].wrapMode = WrapMode.Loop;
		sylvester.animation["Syl_run"].layer = 2;
		
		sylvester.gameObject.transform.position = sylvesterSpqwnPosition.position;
		
		sylvester.SetActiveRecursively(true);
		
		sylvester.animation.Play("Syl_run");
		
		// A unit direction from spawn to target, so each frame's step is moveSpeed times deltaTime
		// units.
		direction = sylvesterPosition.position - sylvesterSpqwnPosition.position;
		direction.Normalize();
		
		// In the lite-version ending, head look, player input and player movement are switched off
		// for the sequence.
		if( m_parentSequence.m_endForLiteVersion ){
			
			TPSController._state.m_headLookController.effect = 0;
			GameManager.inputManager.Enabled = false;
			TPSController._state.m_motor.inputMoveDirection = Vector3.zero;
		}
		
		ProviderController.providerControl.RequestChangeCameraProvider( sylvesterZoomProvider );
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if( sylvetterInPosition ){
			// m_currentWaitTime starts at 0, so the first kick comes on the first frame after he
			// arrives.
			if( m_currentWaitTime > 0 ){
				m_currentWaitTime -= Time.deltaTime;
			} else {
				
				// The next gap is a random time between the two range fields, 0.5 to 1.2 seconds
				// by default.
				m_currentWaitTime = Random.Range( m_waitTimeRangeStart, m_waitTimeRangeEnd );
				
				// The int form of Random.Range leaves out the maximum, so index is 0 or 1. It
				// picks both the kicking leg and the spawn point, so spawnPositionOrder needs at
				// least two entries.
				int index = Random.Range ( 0, 2 );
				PlayAnimation( index );
				
				Vector3 spawnPosition = spawnPositionOrder[index].transform.position; 
				Instantiate( barrel, spawnPosition, barrel.transform.rotation);
				
			}
			
		} else {
			// He counts as arrived within 0.2 units. A step is moveSpeed times deltaTime, for
			// example 6 × 0.02 = 0.12 units, and never longer than the distance left.
			float distanceLeft = Vector3.Distance( sylvester.gameObject.transform.position, sylvesterPosition.position );
			if( distanceLeft > 0.2f ){
				sylvester.gameObject.transform.position += direction * Mathf.Min( moveSpeed * Time.deltaTime, distanceLeft );
			} else {
				sylvetterInPosition = true;
				sylvester.animation.Play("Syl_idle");
                // m_don is moved to its setup point at the moment he arrives.
                m_don.position = m_donSetupPosition.position;
			}
		}
	}
	
	/// <summary>
	/// Returns the following spawn index and wraps past the end. With three entries, 2 gives 0.
	/// </summary>
	int GetSecondIndex( int index ){
		int newIndex = index + 1;
		if( newIndex >= spawnPositionOrder.Length ){
			newIndex = 0;
		}
		
		return newIndex;
	}
	
	void PlayAnimation( int index ){
		// Index 0 plays the right-leg kick, and any other index plays the left-leg kick.
		if( index == 0 ){
			sylvester.animation.Play("Syl_Right_Leg_kick_Barralel");
		} else {
			sylvester.animation.Play("Syl_Left_Leg_kick_Barralel");
		}
	}
}
