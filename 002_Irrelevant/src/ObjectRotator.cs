using UnityEngine;

/// <summary>
/// Spins the object 45 degrees per second about its local Z axis, only while some camera can see
/// it.
/// </summary>
public class ObjectRotator : MonoBehaviour 
{
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate (0, 0, 45 * Time.deltaTime);
	}
	
	void OnBecameVisible()
	{
		enabled = true;
	}
	
	void OnBecameInvisible()
	{
		enabled = false;
	}
}
