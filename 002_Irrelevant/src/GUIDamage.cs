/*
 * Tracks the player car's health in DamageValue and lowers it on collisions and explosion hits. It
 * shows the damage through a material cutoff, a smoke emitter and crash sounds. Update records the
 * car's velocity so that OnCollisionEnter can compare it with the other body's velocity, while
 * walls use fixed speeds chosen by the hit angle. When health reaches minDamage, input is
 * disabled, the level manager receives OnCarTotaled, and later collisions are ignored. Touching a
 * car tagged bustingAiCar sends OnCarBusted.
 */
using UnityEngine;
 
public class GUIDamage : MonoBehaviour
{
	Collider[] obs;
	
 	/// <summary>
 	/// Health runs up to 100 and is clamped there on collision. The cutoff maps 100 to 0 and 0 to
 	/// 1.
 	/// </summary>
 	public float DamageValue = 0.05f;
 	public float updateSpeed = 10f;
	public float minDamage = 0.5f;
	public float damageMultiplier = 0.2f;	
	public bool CollidingWithingPlayerCar;
	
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
 		// relSpeed is scaled from 0–900 onto 0–2, so a single collision removes at most 2 health.
 		m_relSpeedMax = 900.0f;
		m_Min = 0.0f;
		m_Max = 2.0f;
		
		visualDamageValue = DamageValue;
		// InverseLerp(100, 0, v) gives 0 at full health and 1 at none. The clamp keeps the result
		// between 0.04 and 1. Example: v = 80 gives 0.2.
		damageMaterial.SetFloat("_Cutoff",Mathf.Clamp(Mathf.InverseLerp(100,0,visualDamageValue),0.04f,1));
		
		CollidingWithingPlayerCar = false;
		
		body = rigidbody;
	}
	
	void OnCollisionEnter (Collision collision )
	{
		if(!isEnabled){
			return;
		}
	
		// Among colliders without a rigidbody, only those tagged Walls set relSpeed. Any other
		// such collider sets relSpeed to 0 and causes no damage.
		if(collision.rigidbody==null)
		{
			relSpeed = 0.0f;
			if(collision.gameObject.tag == "Walls")
			{
				
				ContactPoint contact = collision.contacts[0];    
		    	float angle = Vector3.Angle(body.transform.forward, contact.normal);
			
			
					// An angle near 180 between the car's forward axis and the contact normal
					// means a head-on hit: 800 scales to about 1.78 damage. Glancing hits use 50,
					// about 0.11.
					if(angle >= 160.0f && angle <= 200.0f)
					{
					
						 relSpeed =  800.0f;
			
					}
					else
					{
						relSpeed =  50.0f;
				
					}
				
			}
			
		}
		else
		{
	
       newVelocity = collision.rigidbody.velocity;
       // initialVelocity is this car's velocity from the last Update, so the difference
       // approximates the closing speed before the contact changed it.
       m_relativeVelocity = newVelocity - initialVelocity;
		
		//CheckThe relative velocity of 2 cars
	   relSpeed = collision.rigidbody.mass/100.0f * m_relativeVelocity.magnitude;
       // The speed is weighted by the other body's mass divided by 100. Example: mass 1500 closing
       // at 10 gives 150, which becomes about 0.33 damage. The clamp caps the input at 900.
       relSpeed = Mathf.Clamp(relSpeed,0.0f,900.0f);
		
		}
	
		// Hits with relSpeed of 3 or less cause no damage, smoke or sound.
		if(relSpeed > 3.0f)
		{
			float output = scaleRange(relSpeed,m_relSpeedMin,m_relSpeedMax, m_Min, m_Max);
			 damage = output;

		     DamageValue -= damage;
			 // This floor stops health from passing minDamage, so the totaled check below fires
			 // exactly when a hit reaches it.
			 DamageValue = Mathf.Clamp(DamageValue, minDamage , 100.0f);
		        
		     if(DamageValue <= 50 &&  DamageValue >= 1)
		      {
		            pEmitter.particleEmitter.emit = true;
		            CarDamageSmokeScript(this.DamageValue);
		            
		      }
			
			m_soundManager.StartCoroutine("Crash",damage);
		}
   		
		// Runs on every enabled collision, even one that caused no damage. Health lowered by an
		// explosion is therefore acted on at the next contact.
		if(DamageValue <= minDamage) {
			tutMgr.AddMessage(12);
			GameManager.inputManager.Enabled = false;	
			GameManager.levelManager.SendMessage("OnCarTotaled",SendMessageOptions.DontRequireReceiver);
			isEnabled = false;
		}
		
		// Checked after the totaled branch, so one collision can send both messages.
		if(collision.gameObject.tag == "bustingAiCar")
		{
			tutMgr.AddMessage(15);
			tutMgr.AddMessage(12);
			GameManager.levelManager.SendMessage("OnCarBusted",SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	 /// <summary>
	 /// Linear rescale without an oldMin offset. With oldMin at 0 it equals value × (newMax −
	 /// newMin) / (oldMax − oldMin) + newMin.
	 /// </summary>
	 float scaleRange(float _damageValue,float oldMin,float oldMax, float newMin, float newMax ){
        return ((_damageValue/((oldMax - oldMin)/(newMax-newMin)))+newMin);
    }
	
	//for wall specially
	public void ApplyDamage()
	{
		
			// Sets the cutoff straight from the current DamageValue, bypassing visualDamageValue.
			damageMaterial.SetFloat("_Cutoff",Mathf.Clamp(Mathf.InverseLerp(100,0,DamageValue),0.04f,1));
		
	}
	
	
	void Update ()
	{
		initialVelocity = body.velocity;
		// The material is only updated when health falls, because visualDamageValue follows
		// DamageValue downward only.
		if(visualDamageValue>DamageValue)
		{
			visualDamageValue=DamageValue;
			damageMaterial.SetFloat("_Cutoff",Mathf.Clamp(Mathf.InverseLerp(100,0,visualDamageValue),0.04f,1));
		
		}		
	}
	
	/// <summary>
	/// The first matching band wins, so exactly 35 and 25 fall into the lower-emission band. Values
	/// below 1 leave emission unchanged.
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
	
	void OnExplosionHit(ExplosionDamage a_damage)
	{
		
		// Pushes the car with an impulse with no upward modifier. Damage is then computed
		// separately from power and distance.
		rigidbody.AddExplosionForce(a_damage.power,a_damage.explosionPos,a_damage.radius,0,ForceMode.Impulse);
		
		// Damage falls off with distance: power 5000 at 10 units gives 500, which removes 0.5
		// health. This path neither clamps health nor checks whether the car is totaled.
		m_RPGDamage = a_damage.power / RelativeDistance(transform.position,a_damage.explosionPos);
		DamageValue -= (m_RPGDamage/1000);
		
	}
	
}
