/*
 * Takes over the player after a barrel hit. OnBarrelImpact requests this provider and launches the
 * player, Initialize plays a fall reaction and then a looping mid-air clip, and OnAnimationUpdate
 * waits for the motor to be grounded before the stand-up clip. Once that clip stops,
 * OnMovementUpdate reverts to the default provider. When setEndParams asks for a level end, a
 * countdown in OnInputUpdate sends LevelEndOnImpact to the parent sequence once per Initialize.
 */
using UnityEngine;
using ControlsIDs;

/*
 * Player behavior due to barrel impact
 */

public class PlayerBarrelImpactProvider : PlayerProvider
{
    PlayerState _state;
    string anim_ImpactStart = "Don_Falling_Reaction";
    string anim_ImpactLoop = "Don_Falling_Midfly";
    string anim_ImpactEnd = "Don_Falling_standup";

    bool m_landed;
    bool m_gottenUp;
    bool m_inImpact;

    //Story stuff
    bool m_endLevelOnImpact;
    float m_timeBeforeEnd;
    GameSequence m_parentSequence;
    float m_currentTimeBeforeEnd;
    bool m_ended;

    public bool ImpactFree
    {
        get
        {
            // Stays false from OnBarrelImpact until the player has gotten up; while it is false,
            // further hits are ignored.
            return !m_inImpact;
        }
    }

    // Use this for initialization
    public override void Initialize( PlayerController a_player, CameraController a_camera )
    {
        base.Initialize( a_player, a_camera );

        // The countdown restarts from the value given to setEndParams, so that call must come
        // before Initialize to take effect.
        m_currentTimeBeforeEnd = m_timeBeforeEnd;
        m_ended = false;

        _state = TPSController._state;

        _state.m_motor.canControl = false;

        //Get falling animation settings
        animation[anim_ImpactStart].wrapMode = WrapMode.Once;
        animation[anim_ImpactStart].layer = 5;

        animation[anim_ImpactLoop].wrapMode = WrapMode.Loop;
        animation[anim_ImpactLoop].layer = 5;

        animation[anim_ImpactEnd].wrapMode = WrapMode.Once;
        animation[anim_ImpactEnd].layer = 5;

        // Synchronizes the playback speed of the three clips on layer 5.
        animation.SyncLayer(5);

        //Play falling animation
        animation.Play(anim_ImpactStart, PlayMode.StopSameLayer);
        animation.PlayQueued(anim_ImpactLoop);

    }

    public override void DeInitialize()
    {
        base.DeInitialize();
        _state.m_motor.canControl = true;
        Debug.Log("Deinit Barrel provider");
        // The impact clips on layer 5 are stopped here.
        animation.Stop(anim_ImpactStart);
        animation.Stop(anim_ImpactLoop);
        animation.Stop(anim_ImpactEnd);
    }

	public override void OnInputUpdate ()
	{
        if (m_endLevelOnImpact && !m_ended)
        {
            m_currentTimeBeforeEnd -= Time.deltaTime;
            Debug.Log("Time end : " + m_currentTimeBeforeEnd);

            // Example: with a_timeBeforeEnd 2, about two seconds of frames bring the countdown to
            // 0. m_ended then stops any further sends.
            if (m_currentTimeBeforeEnd <= 0)
            {
                InformSequenceOfEnd();
            }
        }
	}

    public override void OnMovementUpdate()
    {
        if (m_gottenUp)
        {
            m_inImpact = false;
            //Set back to original provider
            ProviderController.providerControl.RequestRevertToDefaultPlayerProvider();
        }
    }

    public override void OnAnimationUpdate()
    {
        if (!m_landed)
        {
            if (_state.m_motor.grounded)
            {
                Debug.Log("Landed");

                // With a level end pending, the stand-up clip is not started, so the next frame
                // finds it not playing and sets m_gottenUp.
                if (!m_endLevelOnImpact)
                {
                    animation.Play(anim_ImpactEnd, PlayMode.StopSameLayer);
                }

                m_landed = true;
            }
        }
        else
        {
            if (!animation.IsPlaying(anim_ImpactEnd))
            {
                Debug.Log("GottenUp");
                m_gottenUp = true;
            }
        }
    }

    void OnBarrelImpact( Collision collision )
    {
        // Ignored while m_inImpact is set, so repeated hits during one fall do not restart it.
        if (!m_inImpact)
        {
            ProviderController.providerControl.RequestChangePlayerProvider(this);
            _state.m_motor.SetVelocity(new Vector3(0f, 8f, 8f));

            m_inImpact = true;
            m_gottenUp = false;
            m_landed = false;
        }
    }

    public void setEndParams(GameplaySequence a_seq, bool a_endLevel, float a_timeBeforeEnd)
    {
        m_parentSequence = a_seq;
        m_endLevelOnImpact = a_endLevel;
        m_timeBeforeEnd = a_timeBeforeEnd;
    }

    void InformSequenceOfEnd()
    {
        Debug.Log("Informing sequence of end");
        m_parentSequence.SendMessage("LevelEndOnImpact", SendMessageOptions.DontRequireReceiver);
        m_ended = true;
    }

}
