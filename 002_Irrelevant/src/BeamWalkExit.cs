/*
 * Ends the beam walk when any collider enters this trigger: it tells the player and the level
 * manager, fades out and stops the traffic ambience, sets DestroySound on SourceSoundPlay, then
 * destroys itself.
 */
using UnityEngine;

public class BeamWalkExit : MonoBehaviour {

    public BeamWalkProvider m_player;
    private HypeSoundManager soundManager;
	public AudioSource trafficAmbienceSource;
	public BirdsFlyWithExplosion SourceSoundPlay;
	
	void Awake()
	{
		soundManager = GameManager.levelManager.soundManager;
		
	}
    void OnTriggerEnter (Collider a_collider)
    {

        m_player.ExitBeamWalk();

        GameManager.levelManager.SendMessage("BeamWalkEnd", SendMessageOptions.DontRequireReceiver);
         soundManager.SFX_FadeUtility(new AudioSource[]{trafficAmbienceSource}, FadeType.FadeOut, -1.0f);
		 trafficAmbienceSource.Stop();
		 SourceSoundPlay.DestroySound = true;
        Destroy(gameObject);
    }
}
