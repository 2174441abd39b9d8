/*
 * Moves a bullet by a set velocity each frame until its time to live runs out, then destroys it.
 */
using UnityEngine;

public class BulletPath : MonoBehaviour {

	bool travel = false;

	Ray bulletPath;
	Vector3 m_velocity;
	float speed = 200;
	
	float timeToLive = 0.5f;
	
	public void FireBullet ( Vector3 velocity ){
		m_velocity = velocity;
		travel = true;	
	}
	
	public void FireBulletProper ( VelocityAndTime velTime )
	{
		m_velocity = velTime.velocity;
		timeToLive = velTime.time;
		travel = true;		
	}
	
	// Update is called once per frame
	void Update () {
		
		float deltaTime = Time.deltaTime;
		
		// The lifetime counts down even before a fire call, so a bullet that is never fired is
		// still destroyed after 0.5 s.
		timeToLive -= deltaTime;
		
		if(travel)
		{
			if ( timeToLive < 0)
			{
				// On the last frame only the time left is used. With 0.02 s left and a 0.05 s
				// frame, timeToLive becomes -0.03 and the bullet moves for 0.02 s.
				transform.Translate(m_velocity * ( timeToLive + deltaTime));
			}
			else
			{
				transform.Translate(m_velocity * deltaTime);
			}
		}
		
		if(timeToLive < 0)
		{
			travel=false;
			Destroy(gameObject);
		}
	}
}
