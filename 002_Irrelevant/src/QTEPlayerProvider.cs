/*
 * Provider used during quick-time events. It turns head-look off while active, restores it on exit
 * and re-enables locomotion; its update hooks do nothing.
 */
using UnityEngine;

public class QTEPlayerProvider : PlayerProvider
{
    PlayerState _state;

    public PlayerState playerState
    {
        get
        {
            // Null until Initialize has run, since _state is only assigned there.
            return _state;
        }
    }

    public override void Initialize(PlayerController a_player, CameraController a_camera)
    {
        base.Initialize(a_player, a_camera);

        _state = TPSController._state;

        _state.m_headLookController.effect = 0f;
        
        Debug.Log("QTE Player provider initialized");

    }

	public override void DeInitialize()
    {
        base.DeInitialize();

        Debug.Log("QTE Player provider deinitialized");

        _state.m_headLookController.effect = 1.0f;
        _state.m_locomotion.isEnabled = true;
    }

    //Do input and animation updates stuff here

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
