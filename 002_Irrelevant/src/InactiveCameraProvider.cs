/*
 * Leaves the camera untouched while it is the active provider; it only passes the lifecycle calls
 * to the base.
 */
using UnityEngine;

public class InactiveCameraProvider : CameraProvider
{
	public override void Initialize (CameraController a_camera, PlayerController a_player)
	{
		base.Initialize(a_camera, a_player);
	}
	
	public override void DeInitialize ()
	{
		base.DeInitialize();
	}
	
	public override void OnCameraUpdate ()
	{
	}
	
	public override void OnCameraLateUpdate ()
	{
	}
}
