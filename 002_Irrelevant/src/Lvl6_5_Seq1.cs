/*
 * Draws the weapon, shows the target HUD, reports success at once, then disables input and the
 * GUI. Trigger results are forwarded unchanged.
 */
using UnityEngine;

public class Lvl6_5_Seq1 : TPSGameplaySequence {


    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);
        TPSController._state.m_weaponManager.ToggleHolstering(false);
        TPSController._state.m_playerTargetHud.isActive = true;

        // The result is reported before input and the GUI are disabled. Both of those lines still
        // run after this call returns.
        m_gmpyManager.SequenceResult(true);

        GameManager.inputManager.Enabled = false;
        GameManager.guiManager.Enabled = false;
		
    }

    public override void SequenceEnd()
    {

    }

    public override void SequencePause() {
    }

    public override void SequenceResume() {
    }

    public override void SequenceStartFromScratch(Object a_gameData) {
    }

    public override void TriggerSequenceEnd(bool result) {
        m_gmpyManager.SequenceResult(result);
    }
}
