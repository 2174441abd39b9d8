/*
 * Destructible cover that loses strength to bullets, shows a damaged model once a strength
 * threshold is crossed, and explodes once strength falls below zero. The explosion sends
 * OnExplosionHit to every collider in radius and shakes the camera by distance. It then swaps in a
 * random damaged barrel, plays a detached sound and destroys the cover.
 */
using UnityEngine;

[RequireComponent(typeof (BoxCollider))]
public class DamageCoverObejcts : MonoBehaviour 
{
	public GameObject[] damagedBarrel;
	public GameObject explosion;
    public WallDamageStates m_damageStates;
    public float m_strength;
    private float m_currentStrength;
    private WallDamageStates m_currentDamageState;
    
    public AudioClip m_explosionSound;
    
    public bool isActive = true;
	
	public float radius = 10.0F;
	public float minPower = 100.0F;
	public float maxPower = 200.0F; 
	public float damage = 200.0f;
	
	void Start () 
	{
		m_currentStrength = m_strength;
	}
	
	void OnBulletHit(BulletDamage bullet)
    {	
    	// isActive drops to false when the cover explodes, so later hits cannot trigger a second
    	// explosion.
    	if(!isActive)
    		return;
    	
        m_currentStrength -= bullet.damage;
        UpdateDamageState();
    }

    void UpdateDamageState()
    {
        // With m_strength 100 and hits of 50, percent goes 50, then 0, then -50. Only the negative
        // value explodes, while 0 still adds emitter energy.
        float percent = (m_currentStrength / m_strength) * 100;
        if (percent <= m_damageStates.m_strengthPercent)
        {
            m_damageStates.m_damageStateWalls.SetActiveRecursively(true);
            if (percent >= 0)
            {
                // Each hit at or above zero raises maxEnergy by 0.4, so the damage effect grows as
                // strength drops.
                m_damageStates.m_damageStateWalls.particleEmitter.maxEnergy += 0.4f;
            }
            else
            {	
            	isActive = false;
                this.ExplosionDamage();
                ExecuteTrigger();  
                PlayExplosionSound();
            }
        }
    }
    
    void ExecuteTrigger()
    {
		Transform cameraTransform = CameraController.gameCamera.transform;
		cameraTransform.SendMessage("StartShake", Vector3.Distance(cameraTransform.position, transform.position), SendMessageOptions.DontRequireReceiver);
		
		// Unparenting keeps the explosion alive after Destroy removes this object.
		explosion.transform.parent = null;
		explosion.SetActiveRecursively(true);
		if(damagedBarrel.Length > 0)
		{
			GameObject.Instantiate(damagedBarrel[UnityEngine.Random.Range(0,damagedBarrel.Length)], transform.position, transform.rotation);	
		}
		Destroy(gameObject);
    }
    
    void ExplosionDamage()
    {
    	Collider[] colliders = Physics.OverlapSphere (transform.position, radius);
    	
    	ExplosionDamage eDamage = new ExplosionDamage(damage, gameObject, transform.position, UnityEngine.Random.Range(minPower, maxPower), radius, true);
    	
        foreach (Collider hit in colliders) 
        {
        	hit.collider.gameObject.SendMessage("OnExplosionHit", eDamage, SendMessageOptions.DontRequireReceiver);
        }
    }
    
    void PlayExplosionSound()
    {
    	// A separate object carries the sound so it outlives the destroyed cover, and it is
    	// removed when the clip ends.
    	GameObject sounder = new GameObject("ExplosionSound");
    	sounder.transform.position = transform.position;
    	
    	AudioSource audioSounder = sounder.AddComponent<AudioSource>();
    	audioSounder.clip = m_explosionSound;
    	audioSounder.volume = HypeSoundManager.SFX_VOLUME;
    	audioSounder.rolloffMode = AudioRolloffMode.Logarithmic;
		audioSounder.minDistance = 30.0f;
		audioSounder.maxDistance = 100;
    	audioSounder.Play();
    	
    	Destroy(sounder, m_explosionSound.length);
    }
}

[System.Serializable]
public class WallDamageStates
{
    public float m_strengthPercent;
    public GameObject m_damageStateWalls;
}
