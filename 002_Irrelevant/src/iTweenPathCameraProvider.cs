/*
 * Flies the camera along m_path in m_pathTime seconds while it faces m_lookTarget, turning toward
 * it over m_speed seconds. With changeHUSstatus the GUI is hidden during the flight. When the path
 * completes, it calls m_onPathComplete and asks for the default camera provider. DeInitialize
 * removes the component.
 */
using UnityEngine;

public class iTweenPathCameraProvider : CameraProvider
{
	public iTweenPath m_path;
	public Transform m_lookTarget;
	public float m_pathTime;
	public float m_speed;
	public iTween.EaseType m_easeType = iTween.EaseType.linear;
	public onCameraPathComplete m_onPathComplete;
	public bool changeHUSstatus;

	public override void Initialize(CameraController a_camera, PlayerController a_player)
	{
		base.Initialize(a_camera, a_player);

		if (changeHUSstatus)
		{
			GameManager.guiManager.Enabled = false;
		}
		iTween.MoveTo(gameObject, iTween.Hash("path", m_path.nodes.ToArray(),
											  "looktarget", m_lookTarget,
											  "looktime", m_speed,
											  "time", m_pathTime,
											  "easetype", m_easeType,
											  "oncomplete", "OniTweenPathComplete",
											  "oncompletetarget", gameObject));
	}

	public override void DeInitialize()
	{
		base.DeInitialize();

		if (changeHUSstatus)
		{
			GameManager.guiManager.Enabled = true;
		}
		Destroy(this);
	}

	public override void OnCameraUpdate()
	{
	}

	public override void OnCameraLateUpdate()
	{
	}

	void OniTweenPathComplete()
	{
		if (m_onPathComplete != null)
		{
			m_onPathComplete();
		}
		ProviderController.providerControl.RequestRevertToDefaultCameraProvider();
	}
}
