/*
 * Runs one of three timed on/off patterns over childrenList, starting a new pass of the chosen
 * pattern whenever the previous one finishes.
 */
using UnityEngine;
using System.Collections;

public class LaserCyclicControllerScript : MonoBehaviour {

	public float waitTime = 0.1f;
	public GameObject[] childrenList;

	/// <summary>
	/// NONE starts no coroutine and leaves the beams as they are.
	/// </summary>
	public enum BeamPatterns {NONE,CYCLE_ALL,ONE_ON_AT_A_TIME, ONE_OFF_AT_A_TIME};
	public BeamPatterns pattern;

	private bool m_beamsOn = false;
	private bool update = true;

	void Update () {
		// update is cleared before a coroutine starts and set again at its end, so only one pass
		// runs at a time. A pattern changed mid-pass takes effect on the next pass.
		if(update){
			if(pattern == BeamPatterns.CYCLE_ALL){
				update = false;
				StartCoroutine(CycleThroughLaserBeams());
			}
			if(pattern == BeamPatterns.ONE_ON_AT_A_TIME){
				update = false;
				StartCoroutine(ActivateOneAtTime());
			}
			if(pattern == BeamPatterns.ONE_OFF_AT_A_TIME){
				update = false;
				StartCoroutine(DeActivateOneAtTime());
			}


		}
	}

	IEnumerator CycleThroughLaserBeams(){

		for (int i = 0; i < childrenList.Length; i++)
		{
			// The cycle switches every beam to m_beamsOn one by one, then m_beamsOn flips so the
			// next pass reverses them.
			childrenList[i].active = m_beamsOn;
			yield return new WaitForSeconds(this.waitTime);
		}
		
		 // m_beamsOn starts false, so the first pass turns every beam off and the second turns
		 // them back on.
		 m_beamsOn = !m_beamsOn;
		update = true;
		
	}

	IEnumerator ActivateOneAtTime(){
		
		for (int i = 0; i < childrenList.Length; i++)
		{
			// Only beam i is active during each wait; after the last beam, the next pass restarts
			// at beam 0.
			DeactivateAllChildren();
			childrenList[i].active = true;
			yield return new WaitForSeconds(this.waitTime);
		}

		update = true;

	}
	IEnumerator DeActivateOneAtTime(){

		// There is one leading wait before the pass; each step then has every beam on except beam
		// i.
		yield return new WaitForSeconds(this.waitTime);
		for (int i = 0; i < childrenList.Length; i++)
		{
			ActivateAllChildren();
			childrenList[i].active = false;
			yield return new WaitForSeconds(this.waitTime);
		}
		
		update = true;
		
	}

	void DeactivateAllChildren(){
		for (int i = 0; i < childrenList.Length; i++)
		{
			childrenList[i].active = false;
		}
	}

	void ActivateAllChildren(){
		for (int i = 0; i < childrenList.Length; i++)
		{
			childrenList[i].active = true;
		}
	}
}
