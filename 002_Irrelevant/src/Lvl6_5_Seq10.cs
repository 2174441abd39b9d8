/*
 * Draws the weapon and shows the target HUD at start, and fades out sound effects when it ends.
 * Trigger results are forwarded to the gameplay manager unchanged.
 */
using UnityEngine;

public class Lvl6_5_Seq10 : GameplaySequence {


    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);

        TPSController._state.m_weaponManager.ToggleHolstering(false);
        TPSController._state.m_playerTargetHud.isActive = true;
    }

    public override void SequenceEnd() {
        // Fades sound effects out through the level manager's sound manager, passing true as the
        // second argument.
        GameManager.levelManager.soundManager.SFX_Fade(FadeType.FadeOut,true);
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
