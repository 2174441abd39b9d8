/*
 * Serializable pair of a joint transform and its effect weight.
 */
using UnityEngine;

[System.Serializable]
public class NonAffectedJoints
{
	// non-affected body joints
	
	public Transform joint;
	public float effect; 
}
