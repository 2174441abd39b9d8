/*
 * Widens this sphere trigger from the vision radius to the chase radius when anything enters, and
 * shrinks it back on exit. With the defaults, a target first seen at 30 units stays tracked out to
 * 200.
 */
using UnityEngine;

public class RangeAndVisionEdyScript : MonoBehaviour {

	public AIChaseScript m_aiChase;	
	public float m_chaseRadius = 200f;
	public float m_visionRadius = 30f;
	
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<SphereCollider>().radius = m_visionRadius;			
	}
	void OnTriggerEnter(Collider collision) 
	{
		SphereCollider sphereCollider = gameObject.GetComponent<SphereCollider>();
		sphereCollider.radius = m_chaseRadius;
		m_aiChase.ThugOnTriggerEnter();
		Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>Collided with thug");

	}

	void OnTriggerExit(Collider collision) {
		SphereCollider sphereCollider = gameObject.GetComponent<SphereCollider>();
		sphereCollider.radius = m_visionRadius;
		m_aiChase.ThugOnTriggerExit();
    }
	
}
