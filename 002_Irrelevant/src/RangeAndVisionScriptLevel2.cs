/*
 * When a collider tagged "car" enters, the sphere grows to 30000 and the follow script turns on.
 * When it leaves, the sphere shrinks to 15000, following stops and the thug car is destroyed.
 */
using UnityEngine;

public class RangeAndVisionScriptLevel2 : MonoBehaviour {

	public AIFollowThug				m_aiFollowThug;
	public Thug_CarControl 			m_aiThugCar;
	private SphereCollider			sphereCollider;
	
	void Awake()
	{
		sphereCollider = gameObject.GetComponent<SphereCollider>();
	}
	void OnTriggerEnter(Collider collision) 
	{
        if(collision.gameObject.tag == "car")
		{
			sphereCollider.radius = 30000f;
			
			m_aiFollowThug._isActive = true;
		}
    }

	void OnTriggerExit(Collider collision) 
	{
        if(collision.gameObject.tag == "car")
		{
			sphereCollider.radius = 15000f;
			m_aiFollowThug._isActive = false;
			
			Destroy(m_aiThugCar.gameObject);
		}
    }
	
}
