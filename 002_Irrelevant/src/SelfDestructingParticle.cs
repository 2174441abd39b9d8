/*
 * Destroys its whole GameObject timeToLive seconds after Start.
 */
using UnityEngine;

public class SelfDestructingParticle : MonoBehaviour
{
	public float timeToLive = 1.0f;
	
	void Start()
	{
		Destroy( gameObject , timeToLive );
	}
}
