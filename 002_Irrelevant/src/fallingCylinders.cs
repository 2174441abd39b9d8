/*
 * Holds every child rigidbody still and at mass 3000 until active is set, then releases them all
 * on the next frame with one sideways push.
 */
using UnityEngine;

public class fallingCylinders : MonoBehaviour 
{
	public bool active = false;

	Rigidbody[] rigids;

	//---------------------------------

	void Start () 
	{
		rigids = GetComponentsInChildren<Rigidbody>();

		foreach (Rigidbody rigid in rigids) 
		{
			rigid.isKinematic = true;
			rigid.mass = 3000.0f;
		}
	}

	//---------------------------------

	void Update () 
	{
		if (!active) return;

		foreach (Rigidbody rigid in rigids) 
		{
			rigid.isKinematic = false;
			// The impulse is mass/10 along local right: 300 at mass 3000, which changes velocity
			// by 0.1.
			rigid.AddRelativeForce(Vector3.right * rigid.mass/10.0f, ForceMode.Impulse);
			// Clearing active means the release happens only once.
			active = false;
		}	
	}
}
