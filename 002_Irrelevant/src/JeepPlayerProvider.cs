/*
 * Hides the player's renderer and turns off motor control while the jeep provider is active, then
 * restores both in DeInitialize. The per-frame hooks do nothing.
 */
using UnityEngine;

public class JeepPlayerProvider : PlayerProvider {

    public Renderer playerRenderer;
	public override void Initialize( PlayerController a_player, CameraController a_camera )
    {
        base.Initialize( a_player, a_camera );

        // playerRenderer must be assigned in the inspector before Initialize runs.
        playerRenderer.enabled = false;
        TPSController._state.m_motor.canControl = false;
    }

    public override void DeInitialize()
    {
        base.DeInitialize();
        playerRenderer.enabled = true;
        TPSController._state.m_motor.canControl = true;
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
