/*
 * Runs a cutscene with the target HUD hidden and all input disabled. Cutscene event 0 fades the
 * screen in and plays the jeep start sound. The cutscene's end, or any trigger result, is reported
 * to the gameplay manager.
 */
using UnityEngine;

public class Lvl6_1_Seq4 : CutsceneSequence {

	public AudioSource m_jeepStart;
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}

    

    #region ISequence Members

    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);
        TPSController._state.m_playerTargetHud.isActive = false;

        // Input stays disabled after this. Nothing in this class turns it back on.
        GameManager.inputManager.Enabled = false;
		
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

    #endregion

    /// <summary>
    /// Event ids other than 0 are ignored.
    /// </summary>
    protected override void OnCutsceneEvent(int a_eventId) {
        if (a_eventId == 0) {
            GameManager.fadeManager.StartFade(FadeType.FadeIn, null, false);
            m_jeepStart.Play();
        }
    }

    protected override void OnCutsceneEnd() {
        m_gmpyManager.SequenceResult(true);
    }

    public override void TriggerSequenceEnd(bool result) {
        m_gmpyManager.SequenceResult(result);
    }

}
