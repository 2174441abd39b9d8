/*
 * A timed grenade: Update counts timeToLive down and calls Detonate once. Detonate hides the
 * renderers and sends one ExplosionDamage through OnExplosionHit to every collider within
 * explosionRadius. It then spawns the explosion effect and plays a near or far sound, chosen by
 * distance from spawnPoint. The chosen clip's length plus one second becomes timer, and Update
 * destroys the object when timer runs out. Falling below minY destroys it at any time.
 */
using UnityEngine;


public class AIGrenade : MonoBehaviour {
	private Transform thisTransform;
	// grenade attributes
	public GameObject smoke;
	public GameObject explosionEmitter;
	public GameObject newExplosionEmitter;
	public float minY = -10f;
	public float explosionTime;
	private float timer = 0;
	// explosion attributes
	public float explosionRadius = 8.0f;
	public float power = 3200.0f;
	public float damage = 200.0f;
	[HideInInspector] public Transform spawnPoint;
	
	public float timeToLive = 5.0f;
	
	public AudioClip[] nearSounds;
	public AudioClip[] farSounds;
	public float farSoundDistance = 25.0f;
	
	private bool exploded = false;
	
	private RaycastHit hit;

	
	void Start() {
		exploded = false;
		timer = 0;
		this.thisTransform = transform;
	}

	void Detonate() {
		// The exploded flag makes the explosion happen at most once.
		if(exploded)
			return;
		exploded = true;
		
		// Hiding the renderers, rather than destroying the object, keeps its AudioSource alive for
		// the explosion sound.
		if(renderer != null) {

			renderer.enabled = false;
		} else { // possibly has a child with a renderer attached
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			foreach(Renderer r in renderers) {
				r.enabled = false;
			}
		}
		Vector3 explosionPosition = thisTransform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPosition, explosionRadius);
		
		// This distance to spawnPoint, not to the listener, is what PlaySound compares with
		// farSoundDistance.
		float d = Vector3.Distance(spawnPoint.position,explosionPosition);
		
		// apply explosion force
		if(colliders != null) {
			ExplosionDamage ed = new ExplosionDamage(damage,gameObject,explosionPosition,power,explosionRadius,true);
			for(int i = 0; i < colliders.Length; i++) {
				// DontRequireReceiver lets colliders without an OnExplosionHit handler pass
				// silently, and every receiver gets the same ExplosionDamage instance.
				colliders[i].gameObject.SendMessage("OnExplosionHit",ed,SendMessageOptions.DontRequireReceiver);
			}
		} // 
		
		// do the particle emitter
		if(explosionEmitter != null) {
			Instantiate(explosionEmitter,transform.position,Quaternion.identity);
		}  
		PlaySound(d);
	}
	
	void PlaySound(float distance) {
		if(distance < farSoundDistance) { // near sound
			int i = UnityEngine.Random.Range(0,nearSounds.Length);
			audio.PlayOneShot(nearSounds[i]);
			// A 2.5 s clip sets timer to 3.5 s, so Update does not destroy the grenade while the
			// sound plays.
			timer = nearSounds[i].length+1.0f;
		} else {
			int i = UnityEngine.Random.Range(0,farSounds.Length);
			audio.PlayOneShot(farSounds[i]);
			timer = farSounds[i].length+1.0f;
		} // 
	} // PlaySound()
	
	void Update() {
		if(thisTransform.position.y < minY) {
			Destroy(this.gameObject);
		}
		if(exploded && timer > 0) {
			timer -= Time.deltaTime;
			
			if(timer <= 0)
				Destroy(this.gameObject);
		}
		
		if(!exploded) {
			timeToLive -= Time.deltaTime;
			if(timeToLive <= 0)
				Detonate();
		}
	}
	
	void OnCollisionEnter(Collision c) {
		if(c.gameObject.tag == "StaticObstacle") {
		} // 
		if(exploded)
			return;

		
	}
	
	void OnCollisionStay(Collision c) {
		if(exploded)
			return;
	}
	
	void OnCollisionExit(Collision c) {
		if(exploded)
			return;
	}
} // AIGrenade
