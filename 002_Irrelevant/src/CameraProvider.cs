using UnityEngine;

/*
 * Basic camera provider class
 */

public abstract class CameraProvider : MonoBehaviour
{
    /// <summary>
    /// Initialize fills in these references, so they stay null on a provider that was never
    /// initialized.
    /// </summary>
    protected CameraController m_camera;
    protected PlayerController m_player;
    protected bool m_initialized = false;
    protected InputManager m_inputManager = null;

    [HideInInspector]
    public bool m_isInstanced = false;

    /// <summary>
    /// Camera provider initialization function. Assigns the external references of camera and player. Also resets the status of the initialized flag.
    /// </summary>
    /// <param name="a_camera">Reference to the camera controller</param>
    /// <param name="a_player">Reference to the player controller</param>
    public virtual void Initialize( CameraController a_camera, PlayerController a_player )
    {
        m_camera = a_camera;
        m_player = a_player;
        m_inputManager = GameManager.inputManager;
        m_initialized = true;
    }

    /// <summary>
    /// Camera Provider exit function. Deinitializes the camera provider.
    /// </summary>
    public virtual void DeInitialize()
    {
        m_initialized = false;
    }

    /// <summary>
    /// Camera provider function run from CameraController.Update
    /// </summary>
    public abstract void OnCameraUpdate();

    /// <summary>
    /// Camera provider function run from CameraController.LateUpdate, after the frame's movement
    /// </summary>
    public abstract void OnCameraLateUpdate();
}
