#pragma warning disable 219
using UnityEngine;
using TELSALIA;
/// <summary>
/// Per-wheel data for a car: its collider, graphics, drive and steer flags, and skidmark tracking.
/// </summary>
public class Wheel
{
	public WheelCollider	collider;
	public Transform 		wheelGraphic;
	public Transform 		tireGraphic;
	public bool				driveWheel;
	public bool				steerWheel;
	
	
	// Private vars for drifting
	public int lastSkidmark = -1;
	public Vector3 lastEmitPosition = Vector3.zero;	// Keep track of last position so we don't emit too densely
	public float lastEmitTime 		= Time.time;
	public Vector3 wheelVelo 		= Vector3.zero;	// Used for calculating force 
	public Vector3 groundSpeed		= Vector3.zero;
}
