/*
 * Only passes Initialize and DeInitialize to the base. Its per-frame hooks check m_initialized and
 * take no other action, so the camera stays wherever it is.
 */
using UnityEngine;

public class QTECameraProvider : CameraProvider {
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void Initialize (CameraController a_camera, PlayerController a_player)
	{
		base.Initialize(a_camera, a_player);
	}
	
	public override void DeInitialize()
	{
		base.DeInitialize();
	}
	
	public override void OnCameraUpdate ()
	{
		
		if(m_initialized)
		{
			
		}
		
	}
	
	public override void OnCameraLateUpdate ()
	{
		if(m_initialized)
		{
			
		}
	}
	
}
