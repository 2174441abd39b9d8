/// <summary>
/// Explosion controller.
/// </summary>

using UnityEngine;

public class ExplosionControllerScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Destroys the whole explosion object three seconds after this script starts.
		Destroy(gameObject, 3.0f);
	}
		
}
