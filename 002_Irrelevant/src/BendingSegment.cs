/*
 * Serializable settings for one bending chain from firstTransform to lastTransform, with limits on
 * bend angle and response speed.
 */
using UnityEngine;

[System.Serializable]
public class BendingSegment
{
	// affected body Joint
	
	public Transform firstTransform;
	public Transform lastTransform;
	
	public float bendingMultiplier 			= 0.6f;
	public float maxAngleDifference 		= 30;
	public float thresholdAngleDifference 	= 0;
	public float maxBendingAngle 			= 80;
	public float responsiveness 			= 5;
	
	/// <summary>
	/// Runtime state; Unity does not serialize internal fields, so they stay out of the Inspector.
	/// </summary>
	internal float angleH 					= 0;
	internal float angleV 					= 0;
	
	internal Vector3 dirUp;
	internal Vector3 referenceLookDir;
	internal Vector3 referenceUpDir;
	
	internal int chainLength = 0;
	internal Quaternion[] origRotations;
}
