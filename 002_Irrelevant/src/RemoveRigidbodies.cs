/*
 * Settles blast debris. On Awake it plays its audio at the SFX volume and drops the solver
 * iterations of the listed rigidbodies to 1. After settlingTime seconds it destroys every
 * rigidbody under this object. It then adds a 2.5 x 5 x 2.5 box collider to afterBlastCollider and
 * removes this component.
 */
using UnityEngine;
using System.Collections;

public class RemoveRigidbodies : MonoBehaviour
{
	// collider added once the debris has settled
	public GameObject afterBlastCollider;
	public Rigidbody[] childRigidbodies;
	
	// time the debris gets to settle down
	public float settlingTime = 4.0f;
	
	void Awake()
	{
		audio.volume = HypeSoundManager.SFX_VOLUME;
		audio.Play();
		
		for ( int i = 0 , len = childRigidbodies.Length ; i < len ; ++i )
		{
			// One iteration is the cheapest solver setting, trading stacking accuracy for speed.
			childRigidbodies[i].solverIterationCount = 1;
		}
		
		StartCoroutine( DisableRigidbodies() );
	}
	
	IEnumerator DisableRigidbodies()
	{
		yield return new WaitForSeconds( settlingTime );
		
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		for ( int i = 0; i < rigidbodies.Length; i++ )
		{
			Destroy( rigidbodies[i] );
		}
		
		BoxCollider blastCollider = afterBlastCollider.AddComponent<BoxCollider>();
		blastCollider.size = new Vector3( 2.5f , 5.0f , 2.5f );
		
		Destroy( this );
	}
}
