/*
 * Runs the cop phase: entering starts aiFollowCop, and eight seconds later following stops and
 * cShooting starts firing. Leaving the trigger destroys m_CopCar.
 */
using UnityEngine;
using System.Collections;

public class EscapeCop : MonoBehaviour {

	public GameObject m_CopCar;
	
	public AIFollowCop aiFollowCop;
	
	public Cop_Shooting cShooting;
	
	void OnTriggerExit(Collider collision) {
	
		Destroy(m_CopCar);
		
	}
	
	void OnTriggerEnter(Collider collision) {
		aiFollowCop._isActive = true;
		
		
		StartCoroutine(Wait());
		
	}
	
	
	/// <summary>
	/// WaitForSeconds counts in scaled time, so slow motion elsewhere lengthens the eight seconds.
	/// </summary>
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(8);
		aiFollowCop._isActive = false;
		cShooting.m_isActive =true;
	}
}
