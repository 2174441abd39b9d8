/*
 * Drives a kicked barrel: it plays a rolling sound and pushes itself with a constant force every
 * physics step. When it hits the player, it sends impact and explosion damage messages, spawns the
 * explosion prefab and removes itself.
 */
using UnityEngine;

public class Barrel_Script : MonoBehaviour {
	
	public Vector3 force;	//boost force
	public float destroyTime = 5f;	//destroy the barrel object after this much seconds
	public GameObject explodable;	//explosion prefab
	
	public	float	damage = 100;//explosion damage
	public	float	radius = 20;//explosion radius
	public	float	power = 100;//explosion power
	
	private float minDestroyTime;

    public AudioClip m_barrelRolling;
    public AudioClip m_barrelExplosion;

    HypeSoundManager soundManager;
	
	// Use this for initialization
	void Start () {
        soundManager = ( GameManager.levelManager as GameLevel ).soundManager;
        audio.clip = m_barrelRolling;
        audio.Play ();
        audio.volume = HypeSoundManager.SFX_VOLUME;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		// The force is added every FixedUpdate, so it keeps speeding the barrel up until
		// ReduceForce sets it to zero.
		rigidbody.AddForce(force);
		
		// The timed self-destroy only runs when an explosion prefab is set.
		if(explodable != null)
		{
			destroyTime -= Time.deltaTime;
			if(destroyTime < 0)
			{
				Destroy(gameObject);
			}
		}
		
	}
	
	void OnCollisionEnter(Collision collision) {
		// Only objects tagged Player set off the explosion. Other collisions do nothing here.
		if(collision.gameObject.tag.Equals("Player")){
            collision.gameObject.SendMessage ("OnBarrelImpact", collision, SendMessageOptions.DontRequireReceiver);
            collision.gameObject.SendMessage("OnExplosionHit", new ExplosionDamage(damage, this.gameObject, this.transform.position, power, radius, true), SendMessageOptions.DontRequireReceiver );

            Instantiate(explodable, transform.position, Quaternion.identity);
            HypeSoundManager.PlayAndDestroy (m_barrelExplosion, transform,  SoundType.SFX, false);
            Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Called through SendMessage by ReduceBarrelForce trigger zones.
	/// </summary>
	public void ReduceForce(){
		force = new Vector3( 0, 0, 0);
	}
}
