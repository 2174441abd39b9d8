/*
 * On activation, starts a fade-in. When the fade completes, it adds a child camera that covers the
 * view with black. Each late update keeps the camera turned toward the player. The black camera is
 * destroyed when this component is disabled.
 */
using UnityEngine;

public class DeathCameraProvider : CameraProvider {

	public Transform m_playerTransform;
	Vector3 m_offset;
	
	float y;
	float rotationSpeed=2;
	float distance=8;
	float height=3;
	
	GameObject m_fadeObject;
	GUITexture m_fadeTexture;
	
	
	public override void Initialize (CameraController a_camera, PlayerController a_player)
	{
		base.Initialize(a_camera, a_player);
		
		GameManager.fadeManager.StartFade(FadeType.FadeIn, OnFadeComplete, false);
		m_offset = new Vector3(0,1,0);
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
		this.transform.LookAt(m_playerTransform.position);
	}
	
	void OnFadeComplete(FadeType a_type)
	{
		putBlackScreen();
	}
	
	void OnDisable()
	{
		// Disabling removes the black overlay that the fade callback created.
		DestroyTextures();
	}
	
	private void putBlackScreen()
	{
		m_fadeObject = new GameObject("DeathBlack");
		m_fadeObject.transform.parent = this.transform;
		
		Camera a_cameraComponent = m_fadeObject.AddComponent<Camera>();
		
		// The depth of 95 draws this camera after cameras with lower depth.
		a_cameraComponent.depth = 95;
		
		// A culling mask of 0 renders no layers, so only the black clear colour shows.
		a_cameraComponent.cullingMask = 0;
		
		a_cameraComponent.clearFlags = CameraClearFlags.SolidColor;
		
		a_cameraComponent.backgroundColor = Color.black;
	}
	
	void DestroyTextures()
	{
		if (m_fadeTexture != null)
		{
			Destroy(m_fadeTexture);
		}
		
		if (m_fadeObject != null)
		{
			Destroy(m_fadeObject);
		}
	}
}
