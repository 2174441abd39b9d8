/*
 * Starts or ends a thug car's firing when a collider with m_triggerTag enters. A Normal trigger
 * makes connectedThug fire the configured shot type. With ZoomIntoThug, it also turns the camera
 * to the thug and slows time for a moment. An End trigger stops that thug's firing, and each
 * trigger disables itself after acting.
 */
using UnityEngine;
using System.Collections;

public class ThugCar_RPGShootTrigger : MonoBehaviour
{
    public ThugCar_ShootingIdle connectedThug;
    public Transform cameraPosition;
    public string m_triggerTag;

    public ThugCar_RPGTriggerType m_triggerType = ThugCar_RPGTriggerType.Normal;
    public ThugRPGType m_rpgShotType = ThugRPGType.Follow;
    public Transform donCar;
    public Rigidbody m_donCarRigidbody;
    public bool ZoomIntoThug;

    private Camera cCam;
    private FollowTargetCameraProvider camProvider;
    private bool isChecked;
	private bool isEnabled = true;

    void OnTriggerEnter(Collider a_collider)
    {
		if (!isEnabled) return;

        if (a_collider.tag == m_triggerTag)
        {
            if (m_triggerType == ThugCar_RPGTriggerType.Normal)
            {
                if (connectedThug != null)
                {

                    connectedThug.Fire(m_rpgShotType);
                    if (ZoomIntoThug)
                    {
                        ShowThug();
                    }
					// The trigger is disabled only after a shot, so a Normal trigger with no thug
					// stays armed.
					isEnabled = false;
                }
            }
            else if (m_triggerType == ThugCar_RPGTriggerType.End)
            {
                if (connectedThug != null)
                {
					connectedThug.EndFiring();
                }
				// An End trigger disables itself even when no thug is connected.
				isEnabled = false;
            }
        }
    }

    IEnumerator Wait2Second()
    {
		// WaitForSeconds counts scaled time, so at 0.4 the one second lasts about 2.5 real
		// seconds.
		Time.timeScale = 0.4f;
        yield return new WaitForSeconds(1f);
		Time.timeScale = 1f;
    }

    void ShowThug()
    {
        // Adds a follow provider to the game camera, with m_time 1, aimed at the thug from
        // cameraPosition, and asks the provider controller to switch to it.
        camProvider = CameraController.gameCamera.gameObject.AddComponent<FollowTargetCameraProvider>();
        camProvider.m_playerTransform = connectedThug.transform;
        camProvider.m_time = 1.0f;
        camProvider.m_camPosition = cameraPosition;
        ProviderController.providerControl.RequestChangeCameraProvider(camProvider);

        StartCoroutine(Wait2Second());
    }
} 
