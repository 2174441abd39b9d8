/*
 * Plays one animation clip on the player's legacy Animation component while this provider is
 * active, with motor control off and move input zeroed. Initialize starts the clip at zero weight,
 * OnAnimationUpdate fades it in, and DeInitialize zeroes it and jumps it to its end.
 */
using UnityEngine;

/*
 * Camera provider that converts the current camera to play back a reference camera animation
 * or any sort of animation
 */

public class BaseAnimationProvider : PlayerProvider
{
    public AnimationClip m_animClip;
    PlayerState _state;

    public override void Initialize( PlayerController a_player, CameraController a_camera )
    {
        base.Initialize( a_player, a_camera );
        _state = TPSController._state;
        _state.m_motor.canControl = false;

        animation[m_animClip.name].layer = 6;
        animation[m_animClip.name].time = 0f;
        // Weight starts at 0 so the clip fades in through OnAnimationUpdate rather than snapping
        // on.
        animation[m_animClip.name].weight = 0f;
        animation[m_animClip.name].wrapMode = WrapMode.Once;
        animation[m_animClip.name].enabled = true;
    }

    public override void DeInitialize()
    {
        base.DeInitialize();
        animation[m_animClip.name].weight = 0f;
        animation[m_animClip.name].normalizedTime = 1f;
        animation[m_animClip.name].enabled = false;
    }

	public override void OnInputUpdate ()
	{
	}

    public override void OnMovementUpdate()
    {
        // Zeroed every frame so the motor is given no move direction while the clip plays.
        _state.m_motor.inputMoveDirection = Vector3.zero;
    }

    public override void OnAnimationUpdate()
    {
        animation[m_animClip.name].weight = CrossFadeUp( animation[m_animClip.name].weight, 0.05f );
    }

    float CrossFadeUp(float weight, float fadeTime )
    {
	    // Weight rises by deltaTime / fadeTime and is clamped to [0, 1]. With fadeTime 0.05 at 60
	    // fps, each frame adds about 0.33, so 0 reaches 1 in three frames.
	    return Mathf.Clamp01(weight + Time.deltaTime / fadeTime);
    }
}
