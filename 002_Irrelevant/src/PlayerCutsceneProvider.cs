using UnityEngine;
using ControlsIDs;

/*
 * Base class for all cutsceneproviders. Defines a type that the cameramanager can recognize
 * in order to allow level skips
 */

public abstract class PlayerCutsceneProvider : PlayerProvider
{
    /// <summary>
    /// The camera manager reads this type to tell cutscenes apart, so a level can be skipped.
    /// </summary>
    public CutsceneType m_type;
	
	/// <summary>
	/// This abstract base only forwards to PlayerProvider. Subclasses add any hiding or locking of
	/// their own.
	/// </summary>
	public override void Initialize( PlayerController a_player, CameraController a_camera)
    {
        base.Initialize(a_player, a_camera);
    }
	
	public override void DeInitialize()
    {
        base.DeInitialize();
    }
	
	public override void OnInputUpdate()
    {
    }
	
	public override void OnMovementUpdate()
    {
    }
	
	public override void OnAnimationUpdate()
    {
    }
}
