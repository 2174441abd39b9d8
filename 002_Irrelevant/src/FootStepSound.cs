/*
 * Each footstep animation-event handler plays the attached AudioSource and logs which event fired.
 */
using UnityEngine;

public class FootStepSound : MonoBehaviour {

	public void OnFootLift()
	{
		audio.Play();
		Debug.Log("FootLift ffffffffffffffffff");
	}
	public void OnFootLiftoff()
	{
		audio.Play();
		Debug.Log("OnFootLiftoff ffffffffffffffffff");
	}
	public void OnFootStrike()
	{
		audio.Play();
		Debug.Log("OnFootStrike ffffffffffffffffff");
	}
	public void OnFootLand()
	{
		audio.Play();
		Debug.Log("OnFootLand ffffffffffffffffff");
	}
}
