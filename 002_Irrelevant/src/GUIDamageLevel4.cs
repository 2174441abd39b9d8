/*
 * Tracks player car health for a level, lowering DamageValue on collisions and explosions and
 * showing it through a cutoff material, smoke and crash sounds. Update stores the car's velocity
 * so that OnCollisionEnter can measure closing speed against another rigidbody. A collider without
 * a rigidbody uses a fixed speed chosen by the angle of the first contact. When health reaches
 * minDamage, input is disabled, OnCarTotaled is sent and later collisions are ignored.
 */
using UnityEngine;
 
public class GUIDamageLevel4 : MonoBehaviour
{
	Collider[] obs;
	
 	/// <summary>
 	/// Health on a scale up to 100, where lower means more damaged. The Start and Update cutoff
 	/// maps 100 to 0.04 and 0 to 1.
 	/// </summary>
 	public float DamageValue = 0.05f;
 	public float updateSpeed = 10f;
	public float minDamage = 0.5f;
	public float damageMultiplier = 0.2f;	
	
	private float visualDamageValue;
	
	private  bool isEnabled = true;
	
	public SoundManager m_soundManager;
 	
 	public Material damageMaterial ;	
	private float relSpeed;
	
   	public GameObject pEmitter;
	
	
	public TutorialMassageManager tutMgr;
	
	public Rigidbody body ;
	public Vector3 initialVelocity ;
	public Vector3 newVelocity ;
	
	
	
	
	private Vector3 m_relativeVelocity;
	
	
	
	private float m_relSpeedMin;
 	private float m_relSpeedMax;
	private float m_Min;
	private float m_Max;
	
	
	private float m_RPGDamage;
	private float m_relativeDistance;
	
	public float damage;
	
	void Start ()
	{
		m_relSpeedMin = 0.0f ;
 		// Collision speeds from 0 to 900 map to between 0 and 2 health lost.
 		m_relSpeedMax = 900.0f;
		m_Min = 0.0f;
		m_Max = 2.0f;
		
		visualDamageValue = DamageValue;
		damageMaterial.SetFloat("_Cutoff",Mathf.Clamp(Mathf.InverseLerp(100,0,visualDamageValue),0.04f,1));
		
	
		
		body = rigidbody;
	}
	
	void OnCollisionEnter (Collision collision )
	{
		float hitStrength = collision.relativeVelocity.magnitude * 0.03f;
		if(!isEnabled){
			return;
		}
	
		// Every collider without a rigidbody is handled here, whatever its tag.
		if(collision.rigidbody==null)
		{
			// With no contact there is no normal to measure, so the hit is ignored.
			if(collision.contacts .Length <= 0)
			{
				return;
			}
			
			ContactPoint contact = collision.contacts[0];    
		    float angle = Vector3.Angle(body.transform.forward, contact.normal);
			
			
				// A contact normal almost opposite the car's forward axis counts as head-on and
				// gives 800, about 1.78 damage. Any other angle gives 50, about 0.11.
				if(angle >= 160.0f && angle <= 200.0f)
				{
					
						 relSpeed =  800.0f;
			
				}
				else
				{
							relSpeed =  50.0f;
				
				}
			
			
			
		}
		else
		{
	
       newVelocity = collision.rigidbody.velocity;
       // Subtracting last frame's velocity of this car gives the closing velocity before the
       // impact changed it.
       m_relativeVelocity = newVelocity - initialVelocity;
		
		//CheckThe relative velocity of 2 cars
	   relSpeed = collision.rigidbody.mass/100.0f * m_relativeVelocity.magnitude;
       // Weighted by the other body's mass divided by 100, then capped at 900. Example: mass 2000
       // closing at 9 gives 180, which removes 0.4 health.
       relSpeed = Mathf.Clamp(relSpeed,0.0f,900.0f);
		
		}
	
		// Collisions with relSpeed of 3 or less leave health, smoke and sound untouched.
		if(relSpeed > 3.0f)
		{
			float output = scaleRange(relSpeed,m_relSpeedMin,m_relSpeedMax, m_Min, m_Max);
			 damage = output;

		     DamageValue -= damage;
			 // The clamp holds health at minDamage or above, which lets the check below detect a
			 // wreck with a less-than-or-equal test.
			 DamageValue = Mathf.Clamp(DamageValue, minDamage , 100.0f);
		        
		     if(DamageValue <= 50 &&  DamageValue >= 1)
		      {
		            pEmitter.particleEmitter.emit = true;
		            CarDamageSmokeScript(this.DamageValue);
		            
		      }
			
			m_soundManager.StartCoroutine("Crash",damage);
		}
   		
		// Also fires on a light bump once an explosion has pushed health down, since explosion
		// hits do not run this check.
		if(DamageValue <= minDamage) {
			
			GameManager.inputManager.Enabled = false;	
			GameManager.levelManager.SendMessage("OnCarTotaled",SendMessageOptions.DontRequireReceiver);
			// Clearing isEnabled makes every later OnCollisionEnter return at once.
			isEnabled = false;
		}
		
	}
	
	 float scaleRange(float _damageValue,float oldMin,float oldMax, float newMin, float newMax ){
        return ((_damageValue/((oldMax - oldMin)/(newMax-newMin)))+newMin);
    }
	
	//for wall specially
	public void ApplyDamage()
	{
		
			// Unlike Start and Update, this has no 0.04 floor, so full health gives a cutoff of 0.
			damageMaterial.SetFloat("_Cutoff",Mathf.InverseLerp(100,0,DamageValue));
		
	}
	
	
	void Update ()
	{
		initialVelocity = body.velocity;
		// visualDamageValue only follows health downward, so the material never shows repair.
		if(visualDamageValue>DamageValue)
		{
			visualDamageValue=DamageValue;
			damageMaterial.SetFloat("_Cutoff",Mathf.Clamp(Mathf.InverseLerp(100,0,visualDamageValue),0.04f,1));
		
		}		
	}
	
	/// <summary>
	/// The first band that matches wins, so the boundary values 35 and 25 belong to the higher
	/// band. Health below 1 keeps the previous emission rates.
	/// </summary>
	void CarDamageSmokeScript(float dMeter){
        
        if(dMeter <= 50 && dMeter >= 35 ){
            
            pEmitter.particleEmitter.minEmission =  1;
            pEmitter.particleEmitter.maxEmission = 2;
            
        }
       else if(dMeter <= 35 && dMeter >= 25 ){
            
            pEmitter.particleEmitter.minEmission =  2;
            pEmitter.particleEmitter.maxEmission  = 3;
            
        }
        else if(dMeter <= 25 && dMeter >= 1){
            
            pEmitter.particleEmitter.minEmission =  3;
            pEmitter.particleEmitter.maxEmission = 4;
            
        }
        
    }
	
	
	float RelativeDistance(Vector3 fromPosition,Vector3 toPosition )
	{
		m_relativeDistance = Vector3.Distance(fromPosition,toPosition);
		return m_relativeDistance;
	 
	}
	
	public void OnExplosionHit(ExplosionDamage a_damage)
	{
		
		Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>EXPLOSION Damage:"+ a_damage);
		// Applies an impulse from the explosion centre with no upward modifier.
		rigidbody.AddExplosionForce(a_damage.power,a_damage.explosionPos,a_damage.radius,0,ForceMode.Impulse);
		
		m_RPGDamage = a_damage.power / RelativeDistance(transform.position,a_damage.explosionPos);
		
		// Example: power 5000 at 10 units gives 500, which removes 1 health. There is no clamp
		// here, so health can fall below minDamage.
		DamageValue -= (m_RPGDamage/500);
		
	}
	
}
