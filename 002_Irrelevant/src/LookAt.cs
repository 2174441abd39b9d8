/*
 * Turns the object toward m_target: for ToCamera once, then it removes itself; otherwise on every
 * physics step.
 */
using UnityEngine;

public class LookAt : MonoBehaviour 
{
	public LookAtType	m_lookAtType;
	public Transform 	m_target;
	
	void Start () 
	{
		if(m_target == null)
			Destroy(this);
		
		if(m_lookAtType == LookAtType.ToCamera)
		{
			transform.LookAt(m_target);
			Destroy(this);		
		}
	}
	
	
	void FixedUpdate () 
	{
		transform.LookAt(m_target);
	}
}
