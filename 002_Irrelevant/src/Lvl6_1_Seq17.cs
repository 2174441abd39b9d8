/*
 * Plays a scripted kick in which the player and m_sylvester run the same animation clip under a
 * given camera provider. SequenceStart takes control away from the player, zeroes motor input,
 * starts the background clip and calls StartKickSylvester. That method installs an animation
 * provider, places the player, and offsets and turns m_sylvester. Update eases time down each
 * frame. Once the player's clip passes 90 percent, it reverts providers, moves the player onto its
 * toe bone and reports success. SequenceEnd gives control back and resets timeScale to 1.
 */
using UnityEngine;

public class Lvl6_1_Seq17 : TPSGameplaySequence {


    /// <summary>
    /// The offset is applied in m_sylvester's local space, before its 180-degree turn.
    /// </summary>
    public Vector3 m_SylvesterOffset = new Vector3(0, 0, 2.6004f);
	public GameObject m_sylvester;
    public Transform m_kickPosition;
    public AnimationClip m_kickAnim;

    public RotateAroundDonKickingSylvester camProvider;
    bool m_playerKicking;
    BaseAnimationProvider animProvider;
    GameObject player;

    // audio
    public AudioSource m_bgSource;
    public string m_bgClipName;

    #region ISequence Members
    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);
        player = m_gmpyManager.m_playerRef;

        StartKickSylvester();

        TPSController._state.m_controller.enabled = false;

        TPSController._state.m_motor.inputMoveDirection = Vector3.zero;
        HypeSoundManager.PlayAndDestroy(m_bgSource, m_bgClipName,SoundType.BG,true);
        
    }



    public override void SequenceEnd()
    {
        TPSController._state.m_controller.enabled = true;
        TPSController._state.m_motor.canControl = true;
        Time.timeScale = 1;
    }

    public override void SequencePause() {
    }

    public override void SequenceResume() {
    }

    public override void SequenceStartFromScratch(Object a_gameData) {
    }

    public override void TriggerSequenceEnd(bool result)
    {
    }

    #endregion

    // Update is called once per frame
    void Update()
    {

        if (!m_isActive)
            return;

        // Adjusts Time.timeScale each frame while the sequence is active. SequenceEnd sets it back
        // to 1.
        Time.timeScale = TELSALIA.AnimUtilities.CrossFadeDownClamp(Time.timeScale, 0.75f, 0.4f);

        // normalizedTime 0.9 means the clip is 90 percent through its length.
        if (m_playerKicking && player.animation[m_kickAnim.name].normalizedTime > 0.9f)
        {
        ProviderController.providerControl.RequestRevertToDefaultProvider();
        Destroy(animProvider);

            // Places the player 0.1 units above the right toe bone. For example, a toe at (4, 0,
            // 7) puts the player at (4, 0.1, 7).
            m_gmpyManager.m_playerRef.transform.position = player.transform.Find("Main_J/Root/Hips/R_UpLeg/R_Leg/R_Foot/R_ToeBase").position + new Vector3(0, 0.1f, 0);

            m_gmpyManager.SequenceResult(true);
        }

    }

    private void StartKickSylvester()
    {
        m_playerKicking = true;

        animProvider = player.AddComponent<BaseAnimationProvider>();
        animProvider.m_animClip = m_kickAnim;

        m_sylvester.animation[m_kickAnim.name].wrapMode = WrapMode.Once;
        // Layer 20 lets this state override lower animation layers. WrapMode.Once plays the clip a
        // single time.
        m_sylvester.animation[m_kickAnim.name].layer = 20;
        ProviderController.providerControl.RequestChangeProvider(animProvider, camProvider);

        if (m_kickPosition != null) {
            player.transform.position = m_kickPosition.position;
           
        }

        m_sylvester.transform.Translate(m_SylvesterOffset, Space.Self);
        
        m_sylvester.transform.Rotate(0, 180, 0);
        // Cross-fades over 0.1 seconds and stops every other animation on m_sylvester.
        m_sylvester.animation.CrossFade(m_kickAnim.name,0.1f,PlayMode.StopAll);

    }
}
