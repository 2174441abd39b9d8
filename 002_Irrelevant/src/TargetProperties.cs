using UnityEngine;

/// <summary>
/// Where an AI's target stands in relation to it, refreshed by the AI each frame and read by its states.
/// </summary>
public struct TargetProperties
{
	public bool isAlive;
	public bool freeSight;
	public Vector3 lastVisiblePosition;
	public float sqrDistance;
	public float angle;
	public float angleYNormalized;
}
