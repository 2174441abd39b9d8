using UnityEngine;

/// <summary>
/// The approach to a spike strip: while m_CameraPan is set, the car entering hands the camera to a
/// shot of the strip from camPosition.
/// </summary>
public class Spikes : MonoBehaviour
{
	public bool m_CameraPan = true;
	public Transform camPosition;

	void OnTriggerEnter(Collider a_collider)
	{
		if(m_CameraPan && a_collider.gameObject.tag == "car")
		{
			FollowTargetCameraProvider camProvider = CameraController.gameCamera.gameObject.AddComponent<FollowTargetCameraProvider>();
			camProvider.m_playerTransform = transform;
			camProvider.m_time = 2.0f;
			camProvider.m_camPosition = camPosition;
			ProviderController.providerControl.RequestChangeCameraProvider(camProvider);
		}
	}
}
