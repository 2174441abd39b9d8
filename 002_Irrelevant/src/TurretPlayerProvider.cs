/*
 * Seats the player at m_currentTurret while active. Initialize holsters the weapon, turns off
 * head-look, target snapping and the movement axis, and moves the player to the turret's seat
 * transform. DeInitialize restores the axis, snapping and weapon and clears the turret, and each
 * input frame copies Fire1 into the shared state's fire flag.
 */
using UnityEngine;
using System.Collections;
using ControlsIDs;
using UserInterface;

/*
 * player provider behavior for turrets
 */

public class TurretPlayerProvider : PlayerProvider {

    PlayerState _state;
    /// <summary>
    /// Must be set before Initialize, which reads its turretPlayerPosition.
    /// </summary>
    public Turret m_currentTurret;

    public bool isFiring = false;
    bool isActive = false;

	public override void Initialize( PlayerController a_player, CameraController a_camera )
    {
        base.Initialize( a_player, a_camera );

        _state = TPSController._state;
        TELSALIA.Utilities.Assert("Turret player active");

        _state.m_motor.inputMoveDirection = Vector3.zero;
        _state.m_headLookController.effect = 0.0f;
        _state.m_weaponManager.ToggleHolstering(true);
        TPSController._state.m_playerTargetHud.snappingActive = false;

        isActive = false;
        Debug.Log("Turret : " + m_currentTurret);
        _state.m_playerTransform.position = m_currentTurret.turretPlayerPosition.position;
        _state.m_playerTransform.rotation = m_currentTurret.turretPlayerPosition.rotation;

        m_inputManager.setAxisState(GameJoystick.Movement, false);

        isActive = true;
    }

    public override void DeInitialize()
    {
        base.DeInitialize();

        m_currentTurret = null;
        m_inputManager.setAxisState(GameJoystick.Movement, true);
        TPSController._state.m_playerTargetHud.snappingActive = true;
        _state.m_weaponManager.ToggleHolstering(false);
    }

    /// <summary>
    /// Tweens the player to the seat over two seconds and only then sets isActive.
    /// </summary>
    IEnumerator MoveTo()
    {
        iTween.MoveTo(m_player.gameObject, m_currentTurret.turretPlayerPosition.position, 2.0f);
        yield return new WaitForSeconds(2.0f);
        isActive = true;
    }

	public override void OnInputUpdate ()
	{
        // Fire1 is sampled each frame, so fire follows the button while it is held.
        _state.fire = m_inputManager.getButton(GameButton.Fire1);
	}

    public override void OnMovementUpdate()
    {
    }

    public override void OnAnimationUpdate()
    {
    }
}
