/*
 * Attaches the game camera to csObject with a fixed local offset and FOV for a cutscene.
 * DeInitialize restores the previous FOV and parent. The per-frame hooks do nothing, so the camera
 * moves only as csObject moves.
 */
using UnityEngine;

public class CutsceneCameraProvider : CameraProvider {
	
	/// <summary>
	/// Camera with offset
	/// </summary>
	
	public float FOV;
	public GameObject csObject;
	
	public Camera csCamera;
	
	float origFOV = 60;
		
	[HideInInspector]
	public Vector3 RotationOffset = Vector3.zero;
	[HideInInspector]
	public Vector3 PositionOffset = Vector3.zero;
	
	Transform origParent;
	
	PlayerState _state;
	public Transform endCameraPos;
	
	public override void Initialize (CameraController a_camera, PlayerController a_player)
	{
		base.Initialize (a_camera, a_player);
		
		csCamera = this.camera;
		// Saved before it is overwritten, so DeInitialize can put it back.
		origFOV = csCamera.fov;
		
		origParent = csCamera.transform.parent;
		
		csCamera.fov = FOV;
		// Reparented first so the offsets below are relative to csObject.
		csCamera.transform.parent = csObject.transform;
		
		csCamera.transform.localPosition = PositionOffset;
		csCamera.transform.localRotation = Quaternion.Euler(RotationOffset);
	}
	
	public override void DeInitialize()
	{
		base.DeInitialize();
		
		csCamera.fov = origFOV;
		csCamera.transform.parent = origParent;

		// Reset so the next activation starts from zero unless the offsets are set again.
		RotationOffset = Vector3.zero;
		PositionOffset = Vector3.zero;
	}
	
	/// <summary>
	/// Update target position
	/// </summary>
	public override void OnCameraUpdate ()
	{
		UpdateTarget();
	}
	
	/// <summary>
	/// Move camera to follow player
	/// </summary>
	public override void OnCameraLateUpdate ()
	{
	
	}
	
	void UpdateTarget(){
	}
}
