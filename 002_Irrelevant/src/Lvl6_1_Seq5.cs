/*
 * Opens a double gate while the jeep player and camera providers are in control. SequenceStart
 * resets the gate angle, enables input with movement and pause off, hides the GUI and starts
 * handleFades2, which fades out after m_startDelay seconds. Update turns the two pivots in
 * opposite directions at m_RotationSpeed degrees per second until m_currentRotation reaches
 * m_GateRotationAngle. SequenceEnd reverts the providers, turns each pivot back by the angle it
 * reached, and re-enables pause.
 */
using UnityEngine;
using System.Collections;

public class Lvl6_1_Seq5 : TPSGameplaySequence {

	public float m_RotationSpeed = 1f;
    public float m_GateRotationAngle = 70f;

    public JeepCameraProvider m_jeepCamRef;
    public JeepPlayerProvider m_jeepPlayerRef;

    public Transform m_gateRightPivot;
    public Transform m_gateLeftPivot;

    private float m_currentRotation;
    public float m_startDelay;
    public float m_fadeTime;

    private int currentMessage;
    private bool messagesActive;

    private HypeSoundManager soundManager;

    #region ISequence Members
    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);

        ProviderController.providerControl.RequestChangeProvider(m_jeepPlayerRef, m_jeepCamRef);

        // Resetting the angle lets a restarted sequence swing through the full angle again.
        m_currentRotation = 0;
        soundManager = (GameManager.levelManager as GameLevel).soundManager;

        GameManager.inputManager.Enabled = true;
        GameManager.inputManager.setAxisState(GameJoystick.Movement, false);
        GameManager.inputManager.setButtonState(GameButton.Pause, false);
        GameManager.guiManager.Enabled = false;      
        
        currentMessage = 0;
        messagesActive = true; 
        
        StartCoroutine(handleFades2());
    }

    public override void SequenceEnd() {
        ProviderController.providerControl.RequestRevertToDefaultProvider();
        // Each pivot is turned opposite to its Update steps. After a full 70 degrees, the right
        // gate gets -70 about up and the left +70, undoing the swing.
        m_gateRightPivot.Rotate(-Vector3.up, m_currentRotation);
        m_gateLeftPivot.Rotate(Vector3.up, m_currentRotation);
        GameManager.inputManager.setButtonState(GameButton.Pause, true);
    }

    public override void SequencePause() {
    }

    public override void SequenceResume() {
    }

    public override void SequenceStartFromScratch(Object a_gameData) {
    }

    public override void TriggerSequenceEnd(bool result)
    {
        // Reports success whatever value is passed in.
        m_gmpyManager.SequenceResult(true);
    }

    // Update is called once per frame
	void Update () {
	
        if (!m_isActive)
            return;
        
        if (m_currentRotation < m_GateRotationAngle)
            {
                // Same stepping as the other gate sequences: with speed 1, each frame adds
                // deltaTime degrees. The last step may pass the target by part of an increment.
                float increment = m_RotationSpeed * Time.deltaTime;
                m_currentRotation += increment;
                m_gateRightPivot.Rotate(Vector3.up, increment);
                m_gateLeftPivot.Rotate(Vector3.up, -increment);
            }

        
       

	}

    /// <summary>
    /// Fades in after m_startDelay, fades out after a further twice m_fadeTime, then waits one fade
    /// length.
    /// </summary>
    IEnumerator handleFades()
    {

        yield return new WaitForSeconds(m_startDelay);
        FadeManager fadeManager = GameManager.fadeManager;

        fadeManager.StartFade(FadeType.FadeIn, null, false);

        // calculate when to fade out
        yield return new WaitForSeconds(m_fadeTime * 2);

        fadeManager.StartFade(FadeType.FadeOut, null, false);

        yield return new WaitForSeconds(fadeManager.m_fadeLength);
        
    }

    /// <summary>
    /// After m_startDelay seconds, starts a fade-out and then ends.
    /// </summary>
    IEnumerator handleFades2()
    {

        yield return new WaitForSeconds(m_startDelay);
        FadeManager fadeManager = GameManager.fadeManager;

        fadeManager.StartFade(FadeType.FadeOut, null, false);
    }


    #endregion
}
