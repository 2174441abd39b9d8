/*
 * Builds third-person touch controls by adding a d-pad for Movement and a camera joystick for
 * Camera to the joystick list set in the inspector. Awake must run before Initialize, because the
 * base Initialize builds its lookup from that list.
 */
using System;
using UnityEngine;

/// <summary>
/// Touch Input manager for Third Person View.
/// </summary>
[System.Serializable]
public class TPSTouchInputManager : TouchInputManager {
    public touchDPad dPad;
    public touchCamera cam;

    public override void Awake()
    {
        base.Awake();
        NamedInputJoystick dpad = new NamedInputJoystick();
        dpad.joystick = dPad;
        dpad.joystickName = GameJoystick.Movement;

        Array.Resize(ref m_staticInputJoysticks, m_staticInputJoysticks.Length + 1);
        m_staticInputJoysticks[m_staticInputJoysticks.Length - 1] = dpad;

        m_inputJoysticks[0] = dPad;

        NamedInputJoystick camera = new NamedInputJoystick();
        camera.joystick = cam;
        camera.joystickName = GameJoystick.Camera;

        Array.Resize(ref m_staticInputJoysticks, m_staticInputJoysticks.Length + 1);
        m_staticInputJoysticks[m_staticInputJoysticks.Length - 1] = camera;

        m_inputJoysticks[2] = cam;
    }

    public override void Initialize()
    {
        base.Initialize();
        dPad.Initialize(m_scaleFactor);
        cam.Initialize(m_scaleFactor);
        // The Enabled setter also pushes the state to every registered button and joystick,
        // including the two added here.
        Enabled = true;
    }
}
