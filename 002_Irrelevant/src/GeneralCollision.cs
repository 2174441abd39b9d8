using UnityEngine;

public class GeneralCollision : MonoBehaviour
{
	private AudioClip audioClip;
	private HypeSoundManager soundManager;

	void Start ()
	{
		// Needs a LevelManager_6_4; with any other level manager the cast gives null and reading
		// m_dustbins throws.
		soundManager = GameManager.levelManager.soundManager;
		audioClip = (GameManager.levelManager as LevelManager_6_4).m_dustbins;
	}
	
	void OnCollisionEnter(Collision collision) 
	{
		// Only contacts[0] is checked, so the dustbin clip plays once per collision with a
		// "car"-tagged object.
		if(collision.contacts[0].otherCollider.gameObject.tag == "car")
		{
			Debug.Log("Hit somthing inside GeneralCollision");
			HypeSoundManager.PlayAndDestroy(audioClip, this.transform, SoundType.SFX, false);
		}
	}
}
