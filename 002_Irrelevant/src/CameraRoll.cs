/*
 * Scrolls this object's camera downward on each physics step from m_yUpPos toward m_yDownPos,
 * after StartRoll resets it to the top and enables the camera. Reaching the bottom sets
 * creditsFinished and then either restarts (loop) or halts (stopAtEnd).
 */
using UnityEngine;



public class CameraRoll : MonoBehaviour {
	
	public bool creditsFinished = false;
	bool isActive = false;
	
	public bool loop = false;
	public bool stopAtEnd = false;
	
	public float m_yUpPos = 1.628348f;
	public float m_yDownPos = -1.854972f;
	
	public float m_offset = 0.001f;
	public float m_speed = 0.02f;
	public float m_timeOffset = 0.2f;
		
	public void StartRoll(bool a_loop){
		
		Reset ();
		isActive = true;
		loop = a_loop;
		camera.enabled = true;
	}
	
	public void StopRoll(){
		
		camera.enabled = false;
		isActive = false;
	

	}
	
	void FixedUpdate(){
		
		if(isActive)
		CameraRolling();
		
		
	}
	
	void CameraRolling(){
		Vector3 pos = transform.position;
		
		
		// With the default speed of 0.02, the 3.48-unit span from top to bottom takes about 174
		// seconds.
		if(pos.y > m_yDownPos)
			pos.y -= m_speed * Time.deltaTime;
		
		else {
			
			creditsFinished = true;
			if(loop){
				
				// The return below matters because the write at the end of this method would
				// otherwise put the old position back over the reset.
				Reset();
				return;
			}
			
			if(stopAtEnd){
				isActive = false;
				
			}
			
			
		}
		
		
		transform.position = pos;
		
		
	}
	
	void Reset(){
		
		Vector3 pos = transform.position;
		pos.y = m_yUpPos ;
		
		transform.position = pos;
	}
}
