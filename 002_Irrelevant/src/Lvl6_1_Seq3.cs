/*
 * Points the navigation arrow at a_target, holsters the weapon, hides the target HUD, queues
 * tutorial messages 2, 3 and 4 and turns off running. SequenceEnd clears the arrow and turns
 * running back on. Results are forwarded to the gameplay manager unchanged.
 */
using UnityEngine;

public class Lvl6_1_Seq3 : TPSGameplaySequence {

	public TutorialMassageManager tutMan;
    public Transform a_target;

    #region ISequence Members
    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);
        (GameManager.levelManager as LevelManager_6_1).navArrow.setTarget(a_target);
        TPSController._state.m_weaponManager.ToggleHolstering(true);
        TPSController._state.m_playerTargetHud.isActive = false;

        tutMan.AddMessage(2);
        tutMan.AddMessage(3);
        tutMan.AddMessage(4);

        // SequenceEnd turns running back on, so this limit lasts only while this sequence is
        // running.
        TPSController._state.canRun=false;
    }

    public override void SequenceEnd() {
        
        (GameManager.levelManager as LevelManager_6_1).navArrow.removeTarget();
        TPSController._state.canRun = true;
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



    #endregion
}
