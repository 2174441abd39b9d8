using UnityEngine;
using System.Collections;

/// <summary>
/// Applies the same solver iteration change from a coroutine started in Awake and logs how many
/// bodies it found. Coroutines run on the main thread, and all the work finishes before the first
/// yield.
/// </summary>
public class ReduceSolverInChildrenThreaded : MonoBehaviour {
	
	public int m_newSolverIterations = 1;
	
	void Awake () 
	{
		StartCoroutine(SetSolverIterations());
	}
	
	IEnumerator SetSolverIterations()
	{
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		
		int numBodies = rigidbodies.Length;
		
		Debug.Log("Num rigidbodies : " + numBodies);
		
		for(int i=0; i<numBodies; i++) 
		{
			rigidbodies[i].solverIterationCount = m_newSolverIterations;
		}
		
		Destroy(this);
		yield return 1;
	}
}
