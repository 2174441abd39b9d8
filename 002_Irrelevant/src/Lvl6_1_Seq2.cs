/*
 * Wraps a cutscene. SequenceStart holsters the weapon, clears the navigation arrow, hides the
 * target HUD and enables pause. The base Update runs only while the sequence is active. Cutscene
 * event 0 hides the cigarette renderer, event 2 queues tutorial messages 0 and 1, and the end of
 * the cutscene reports success.
 */
using UnityEngine;

public class Lvl6_1_Seq2 : CutsceneSequence {

	public TutorialMassageManager tutMan;
    public Renderer cigarette;

    public override void Update() {
        if (m_isActive) {
            // Advancing the cutscene is skipped whenever the sequence is inactive.
            base.Update();
        }
    }

    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);
        TPSController._state.m_weaponManager.ToggleHolstering(true);
        (GameManager.levelManager as LevelManager_6_1).navArrow.removeTarget();
        TPSController._state.m_playerTargetHud.isActive = false;
        GameManager.inputManager.setButtonState(GameButton.Pause, true);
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

    public override void TriggerSequenceEnd(bool result) {
        m_gmpyManager.SequenceResult(result);
    }

    /// <summary>
    /// Event ids other than 0 and 2 are ignored.
    /// </summary>
    protected override void OnCutsceneEvent(int a_eventId) {
        if (a_eventId == 0) {
            cigarette.enabled = false;
        } else if (a_eventId == 2) {
            tutMan.AddMessage(0);
            tutMan.AddMessage(1);
        }
    }

    protected override void OnCutsceneEnd() {
        m_gmpyManager.SequenceResult(true);
    }
}
