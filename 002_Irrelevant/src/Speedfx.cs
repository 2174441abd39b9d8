/*
 * Widens the camera's field of view while the car is fast and narrows it when slow, and sets
 * upright a car that has come to rest tipped over. Update converts rigidbody speed to carSpeed and
 * nudges fieldOfView between limits chosen by isLevel4. It starts ResetCar when the car is nearly
 * stopped with pitch or roll past 30 degrees, and isEnter stops a second reset from starting while
 * one waits.
 */
using System.Collections;
using UnityEngine;

public class Speedfx : MonoBehaviour
{
	private float delaytime = 2;
	private bool isEnter;
	private bool isHaulted = true;
	private Vector3 localEulerRotation;
	public Transform[] m_target;
	public ParticleEmitter particle1;
	public ParticleEmitter particle2;
	public Camera mainCamera;
	public int carSpeed;
	public bool isLevel4;
	
	void Update ()
	{
		float num = this.rigidbody.velocity.magnitude;
		// 3.6 turns metres per second into kilometres per hour, so 25 becomes 90; the cast then
		// truncates.
		this.carSpeed = (int)(num * 3.60000f);
				
		if(!isLevel4)
		{
		if (this.carSpeed > 90)
		{
			if (this.mainCamera.fieldOfView < 75f)
			{
				// Each step is 0.2 plus the frame time, so how fast the view changes depends on
				// the frame rate. The check comes before the step, so the view can pass the limit
				// by up to one step.
				this.mainCamera.fieldOfView += Time.deltaTime + 0.2f;
			}
		}
		else if (this.mainCamera.fieldOfView >= 65f)
		{			
			this.mainCamera.fieldOfView -= Time.deltaTime + 0.2f;
		}
		}
		else
		{
		if (this.carSpeed > 90)
		{
			if (this.mainCamera.fieldOfView < 65f)
			{
				this.mainCamera.fieldOfView += Time.deltaTime + 0.2f;
			}
		}
		else if (this.mainCamera.fieldOfView >= 55f)
		{			
			this.mainCamera.fieldOfView -= Time.deltaTime + 0.2f;
		}
		
		}
		
		this.localEulerRotation = base.transform.localEulerAngles;
		
		// localEulerAngles lies in 0–360, so angles from 30 to 330 mean a tilt of more than 30
		// degrees either way.
		if (this.carSpeed < 1 && this.localEulerRotation.z > 30f && this.localEulerRotation.z < 330f && !isEnter || 
		    this.carSpeed < 1 && this.localEulerRotation.x > 30f && this.localEulerRotation.x < 330f && !isEnter)
		{
			base.StartCoroutine (ResetCar ());
		}
	}
	
	private IEnumerator ResetCar ()
	{
		this.isEnter = true;
		// After two seconds, pitch and roll are zeroed and heading is kept, even if the car has
		// moved in the meantime; the car is then lifted 1.6 units.
		yield return new WaitForSeconds (2f);
		Vector3 localAngles = base.transform.localEulerAngles;
		localAngles.x = 0f;
		localAngles.z = 0f;
		base.transform.localEulerAngles = localAngles;
		base.transform.position = base.transform.position + new Vector3 (0f, 1.6f, 0f);
		this.isEnter = false;
	}
}
