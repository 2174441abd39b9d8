using UnityEngine;

/// <summary>
/// In Awake, sets solverIterationCount to m_newSolverIterations on every active Rigidbody here and
/// below, then removes this component.
/// </summary>
public class ReduceSolverInChildren : MonoBehaviour {
	
	public int m_newSolverIterations = 1;
	
	void Awake () 
	{
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		
		int numBodies = rigidbodies.Length;
		
		for(int i=0; i<numBodies; i++) 
		{
			rigidbodies[i].solverIterationCount = m_newSolverIterations;
		}
		
		Destroy(this);
	}
}
