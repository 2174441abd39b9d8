/*
 * Starts the beam walk when a collider tagged like the player collider enters. It hands the start
 * point, waypoints, camera limits and speed flag to the player, broadcasts BeamWalkStart and
 * activates the end trigger. It also fades in and plays the traffic ambience.
 */
using UnityEngine;

public class BeamWalkTrigger : MonoBehaviour {

	public GameObject playerCollider;
	public Transform[] beamWaypoints;
	public Transform playerPos;
	public Vector2 camMinMaxLimit;
	public bool ChangeSpeed;
	public GameObject m_EndTriggerToEnable;
	public BeamWalkProvider m_player;
	
	private HypeSoundManager soundManager;
	public AudioSource trafficAmbienceSource;
	public BirdsFlyWithExplosion SourceSoundPlay;
	
	void Awake()
	{
		soundManager = GameManager.levelManager.soundManager;
		
	}
	void OnTriggerEnter (Collider a_collider) {
		
		if(a_collider.tag != playerCollider.tag)
		return;
		
		m_player.BalanceWalkInit(playerPos, beamWaypoints, camMinMaxLimit, ChangeSpeed);
		GameManager.levelManager.SendMessage("BeamWalkStart", SendMessageOptions.DontRequireReceiver);
		
		m_EndTriggerToEnable.SetActiveRecursively(true);
        soundManager.SFX_FadeUtility(new AudioSource[]{trafficAmbienceSource}, FadeType.FadeIn, -1.0f);
		
		trafficAmbienceSource.Play();
		SourceSoundPlay.ActiveSound = true;	
        // Destroying the trigger object makes this start sequence run only once.
        Destroy(gameObject);
	}
}
