/*
 * Makes a car slide when it drives into this trigger. A collider with the set tag gets an
 * oil-slick behaviour added to its rigidbody's object, started with the slick friction curves, and
 * a sound plays.
 */
using UnityEngine;
using System.Collections;

public class OilSlickTrigger : MonoBehaviour {
	
	public string m_triggerTag;	
	public CarFrictionCurve  slickForwardFriction;
    public CarFrictionCurve  slickSidewaysFriction;
	
	private OilSlickCarBehavior oilSlickBehavior;
	private bool slickActive;
	public AudioSource oilSlickSound;
	
	void OnTriggerEnter(Collider a_collider)
    {
       
		// Once a slick starts, new ones are blocked for five seconds until Wait clears the flag.
		if(slickActive)
		{
			return;
		}
		
         if (a_collider.tag == m_triggerTag)
		 {
		    oilSlickBehavior = a_collider.attachedRigidbody.gameObject.AddComponent<OilSlickCarBehavior>();
			oilSlickBehavior.StartOilSlick(slickForwardFriction, slickSidewaysFriction);
			oilSlickSound.Play();
			slickActive = true;
			StartCoroutine(Wait(5));
         }
    }
	
	void OnTriggerExitOld(Collider a_collider)
	{
		if (a_collider.tag == m_triggerTag)
		 {
			 StartCoroutine(Wait(5));
         }
	}
	IEnumerator Wait(float a_endTime) {
       yield return new WaitForSeconds(a_endTime);
		slickActive = false;
    }
}
