/*
 * Flies the camera to m_cameraTarget while it faces m_lookTarget, with the game slowed to
 * m_slowScale. Because the tween ignores time scale, the move takes m_pathTime real seconds. When
 * the move completes, it calls m_onPathComplete and asks for the default provider. DeInitialize
 * restores normal time and removes the component.
 */
using UnityEngine;

public class LerpToTargetInSlowMotion : CameraProvider
{
	public Transform m_lookTarget;
	public Transform m_cameraTarget;
	public float m_slowScale = 1.0f;
	
	public float m_pathTime;
	public iTween.EaseType m_easeType = iTween.EaseType.linear;
	public onCameraPathComplete m_onPathComplete;
	
	private float lastTime;
	
	public override void Initialize (CameraController a_camera, PlayerController a_player)
	{
		base.Initialize(a_camera, a_player);
		
		Time.timeScale = m_slowScale;
		
		// iTween calls OniTweenTargetReached by name on this object, so renaming that method
		// breaks the revert.
		iTween.MoveTo(gameObject, iTween.Hash("position", m_cameraTarget,
											  "looktarget", m_lookTarget,
											  "time", m_pathTime,
											  "easetype", m_easeType,
											  "oncomplete", "OniTweenTargetReached",
											  "oncompletetarget", gameObject,
											  "ignoretimescale", true));
	}
	
	public override void DeInitialize ()
	{
		base.DeInitialize();
		
		Time.timeScale = 1;
		
		// Removed on deactivation, so each fly-to needs a freshly added component.
		Destroy(this);
	}
	
	public override void OnCameraUpdate ()
	{
	}
	
	public override void OnCameraLateUpdate ()
	{
	}
	
	void OniTweenTargetReached()
	{
		if (m_onPathComplete != null)
		{
			m_onPathComplete();
		}
		//tell provider controller to revert camera
		ProviderController.providerControl.RequestRevertToDefaultCameraProvider();
	}
}
