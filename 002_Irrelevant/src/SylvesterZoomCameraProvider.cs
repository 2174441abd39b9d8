/*
 * Frames Sylvester during the barrel kicks: the camera glides to m_cameraPosition, keeps looking
 * at m_target and narrows its field of view to m_zoomFOV.
 */
using UnityEngine;

public class SylvesterZoomCameraProvider : CameraProvider
{
	public Transform m_target;
	public Transform m_cameraPosition;
	public float m_zoomFOV = 40.0f;
	public float m_lerpSpeed = 3.0f;

	public override void OnCameraUpdate()
	{
	}

	public override void OnCameraLateUpdate()
	{
		if (m_initialized)
		{
			float speed = Time.deltaTime * m_lerpSpeed;
			transform.position = Vector3.Lerp(transform.position, m_cameraPosition.position, speed);
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(m_target.position - transform.position), speed);
			camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, m_zoomFOV, speed);
		}
	}
}
