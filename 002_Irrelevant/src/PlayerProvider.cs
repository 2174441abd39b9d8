using UnityEngine;
using ControlsIDs;

/*
 * Basic camera provider class
 */

public abstract class PlayerProvider : MonoBehaviour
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
    /// Camera provider initialization function. Assigns the external references of player and camera. Also resets the status of the initialized flag.
    /// </summary>
    /// <param name="a_player">Reference to the player controller</param>
    /// <param name="a_camera">Reference to the camera controller</param>
    public virtual void Initialize( PlayerController a_player, CameraController a_camera )
    {
        m_camera = a_camera;
        m_player = a_player;
        // The input manager is fetched again on every Initialize, so a provider that is reused
        // picks up the current one.
        m_inputManager = GameManager.inputManager;
        m_initialized = true;
    }

    /// <summary>
    /// Camera Provider exit function. Deinitializes the camera provider.
    /// </summary>
    /// 

    public virtual void DeInitialize()
    {
        // Subclasses call the base first and then undo whatever they changed in their own
        // Initialize.
        m_initialized = false;
    }

    /// <summary>
    /// Camera provider virtual function for player interaction
    /// </summary>
    public abstract void OnInputUpdate();

    /// <summary>
    /// Camera provider virtual function for updating desired player movement
    /// </summary>
    public abstract void OnMovementUpdate();


    /// <summary>
    /// Camera provider virutal function for updating player animation
    /// </summary>
    public abstract void OnAnimationUpdate();
}
