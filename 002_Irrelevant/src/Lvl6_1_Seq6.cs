/*
 * Runs a cutscene: it hides the target HUD, disables input and plays the jeep-off sound at start.
 * The end of the cutscene reports success, and trigger results are forwarded unchanged.
 */
using UnityEngine;

public class Lvl6_1_Seq6 : CutsceneSequence {

    public AudioSource m_jeepOff;

	// Update is called once per frame
    public override void Update() {
        // The base Update, which advances the cutscene, runs only while the sequence is active.
        if (m_isActive) {
            base.Update();
        }
    }
    

    #region ISequence Members

    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);
        TPSController._state.m_playerTargetHud.isActive = false;

        // Input stays disabled after this. Nothing in this class enables it again.
        GameManager.inputManager.Enabled = false;
        
        m_jeepOff.Play();
    }

    public override void SequenceEnd() {
        base.SequenceEnd();
    }

    public override void SequencePause() {
    }

    public override void SequenceResume() {
    }

    public override void SequenceStartFromScratch(Object a_gameData) {
    }

    public override void TriggerSequenceEnd(bool result)
    {
        m_gmpyManager.SequenceResult(result);
    }

    #endregion

    protected override void OnCutsceneEvent(int a_eventId) {

    }

    protected override void OnCutsceneEnd() {
        m_gmpyManager.SequenceResult(true);
    }
}
