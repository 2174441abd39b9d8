/*
 * Plays a collision sound when something on the named obstacle layer hits the object carrying this
 * script. OnCollisionEnter picks the dustbin clip for tag "DB" and the traffic-light clip for tag
 * "SL". Objects with any other tag stay silent.
 */
using UnityEngine;

public class Level2SoundOnProps : MonoBehaviour {

	public AudioClip Clip_dustbin;
	public AudioClip Clip_TrafficLight;
	
	private GameObject propObject;
	private AudioSource propAudio;
	public string CollisionLayerName = "DynamicObstacles";
	private int m_collisionLayer;
	
	void Awake()
	{
		// NameToLayer returns -1 for an unknown name, and no object is on layer -1, so a
		// misspelled CollisionLayerName silences every prop.
		m_collisionLayer = LayerMask.NameToLayer(CollisionLayerName);
	}


	void OnCollisionEnterOld(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts)
		{
			propObject = contact.otherCollider.gameObject;
			
			if(	propObject.name == "Dustbin" || 
				propObject.name == "Dustbin_01" ||
				propObject.name == "Wooden_blocker_01" ||
				propObject.name == "Metal_signboard" ||
				propObject.name == "Wooden_blocker_02" ||
				propObject.name.Trim().Equals("Dustbinand bag"))
			{
				if(propObject.GetComponent<AudioSource>())
				{
					propAudio = propObject.GetComponent<AudioSource>();
					propAudio.Play();
				}
				else
				{
					propAudio = propObject.AddComponent<AudioSource>();
					propAudio.PlayOneShot(Clip_dustbin);
				}
				return;
			}
			
			else if( propObject.name == "Light_street" || 
					 propObject.name == "Telephone_booth")
			{
				if(propObject.GetComponent<AudioSource>())
				{
					propAudio = propObject.GetComponent<AudioSource>();
					propAudio.Play();
				}
				else
				{
					propAudio = propObject.AddComponent<AudioSource>();
					propAudio.PlayOneShot(Clip_TrafficLight);
				}
				return;
			}
		}
		return;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		// collision.collider is the other object's collider, so the tag and layer tested are the
		// prop's.
		GameObject prop = collision.collider.gameObject;
		if(prop.layer != m_collisionLayer)
			return;
		
			string tag = prop.tag;
			
			if(tag == "DB")
			{
				// The sound is attached to the prop's transform, so it plays from where the prop
				// was hit.
				HypeSoundManager.PlayAndDestroy(Clip_dustbin, prop.transform, SoundType.SFX, false);
			}
			else if(tag == "SL")
			{
				HypeSoundManager.PlayAndDestroy(Clip_TrafficLight, prop.transform, SoundType.SFX, false);
			}
	}
}
