/*
 * Gameplay step that hands control back to the player. It turns on the target HUD, sets holstering
 * to false, enables input and the GUI, and asks the level manager to run PlayChasing1.
 */
using UnityEngine;

public class Lvl6_5_Seq3 : TPSGameplaySequence
{
    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);

        TPSController._state.m_playerTargetHud.isActive = true;
        // Passing false here goes with an active target HUD, while the Lvl6_6 laser steps pair a
        // hidden HUD with other holstering values.
        TPSController._state.m_weaponManager.ToggleHolstering(false);

        GameManager.guiManager.Enabled = true;
        GameManager.inputManager.Enabled = true;
        GameManager.guiManager.Enabled = true;
        // DontRequireReceiver lets the step run on a level with no PlayChasing1 handler.
        GameManager.levelManager.SendMessage("PlayChasing1", SendMessageOptions.DontRequireReceiver);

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
        m_gmpyManager.SequenceResult(result);
    }
}
