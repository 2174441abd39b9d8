/*
 * Runs a movement-only stretch. SequenceStart holsters the weapon, points the arrow at a_target,
 * enables input and movement with firing off, hides the target HUD, shows the GUI, calls
 * relocatePlayer and queues tutorial message 9. SequenceEnd clears the arrow, fades out sound
 * effects and disables input.
 */
using UnityEngine;

public class Lvl6_1_Seq7 : TPSGameplaySequence {

	public TutorialMassageManager tutMan;
    public Transform a_target;
    LevelManager_6_1 lvlMgr;

    #region ISequence Members
    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);
        TPSController._state.m_weaponManager.ToggleHolstering(true);
        // The manager is cached here for SequenceEnd. The as cast gives null if the level manager
        // is not a LevelManager_6_1.
        lvlMgr = (GameManager.levelManager as LevelManager_6_1);
        lvlMgr.navArrow.setTarget(a_target);
        GameManager.inputManager.Enabled = true;
        GameManager.inputManager.setAxisState(GameJoystick.Movement, true);
        GameManager.inputManager.setButtonState(GameButton.Fire1, false);
        TPSController._state.m_playerTargetHud.isActive = false;
        GameManager.guiManager.Enabled = true;

        relocatePlayer();
        tutMan.AddMessage(9);
    }

    public override void SequenceEnd() {
        lvlMgr.navArrow.removeTarget();
        lvlMgr.soundManager.SFX_Fade(FadeType.FadeOut, false);
        // Input is left disabled when this sequence ends.
        GameManager.inputManager.Enabled = false;        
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
