/*
 * When an object tagged like m_Collider enters, plays the death sound, starts a fade and reports
 * the fall to the level manager.
 */
using UnityEngine;

public class BeamDeathFallTrigger : MonoBehaviour {
	public Collider m_Collider;
	public AudioSource PlayerDeath;
	
	void OnTriggerEnter(Collider c){
		if (c.gameObject.tag == m_Collider.tag){
			PlayerDeath.Play();
			Debug.Log("Player Fell from the Beam!!");
			GameManager.fadeManager.StartFade (FadeType.FadeIn, null, false);
			(GameManager.levelManager as LevelManager_6_5).OnFallingFromBeam();
		}
	}
}
