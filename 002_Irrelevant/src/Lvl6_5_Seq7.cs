/*
 * Gameplay step that only restores player control: target HUD on, holstering false, input and GUI
 * enabled. It sends no message to the level manager.
 */
using UnityEngine;

public class Lvl6_5_Seq7 : TPSGameplaySequence
{
    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);
        TPSController._state.m_playerTargetHud.isActive = true;
        TPSController._state.m_weaponManager.ToggleHolstering(false);

        GameManager.inputManager.Enabled = true;
        GameManager.guiManager.Enabled = true;
    }

    public override void SequenceEnd()
    {

    }

    public override void SequencePause()
    {

    }

    public override void SequenceResume()
    {


    }

    public override void SequenceStartFromScratch(UnityEngine.Object a_gameData)
    {

    }

    public override void TriggerSequenceEnd(bool result)
    {
        // The result goes straight to the gameplay manager with no logging or cleanup.
        m_gmpyManager.SequenceResult(result);
    }
}
