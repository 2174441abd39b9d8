/*
 * Cutscene provider that hides the player's renderer and stops motor control while active, then
 * restores both in DeInitialize.
 */
using UnityEngine;

public class TPSCutsceneProvider : PlayerCutsceneProvider
{
    public Renderer playerRenderer;
	public override void Initialize( PlayerController a_player, CameraController a_camera)
    {
        base.Initialize(a_player, a_camera);
        // playerRenderer must be assigned in the inspector.
        playerRenderer.enabled = false;
        // Clears the last move input before control is turned off.
        TPSController._state.m_motor.inputMoveDirection = Vector3.zero;
        TPSController._state.m_motor.canControl = false;
    }
	
	public override void DeInitialize()
    {
        base.DeInitialize();
        playerRenderer.enabled = true;
        TPSController._state.m_motor.canControl = true;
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
