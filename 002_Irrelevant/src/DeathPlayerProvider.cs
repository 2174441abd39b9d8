/*
 * Provider that only forwards Initialize and DeInitialize to the base class. Its input, movement
 * and animation hooks do nothing while it is active.
 */
using UnityEngine;

public class DeathPlayerProvider : PlayerProvider
{

    // Use this for initialization
    public override void Initialize( PlayerController a_player, CameraController a_camera )
    {
        base.Initialize( a_player, a_camera );
    }

    public override void DeInitialize()
    {
        base.DeInitialize();
    }

	public override void OnInputUpdate ()
	{
	}

    public override void OnMovementUpdate()
    {
    }

    public override void OnAnimationUpdate()
    {
    }
}
