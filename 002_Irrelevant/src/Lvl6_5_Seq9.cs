/*
 * Gameplay step that restores player control (target HUD on, holstering false, input and GUI
 * enabled) and sends PlayChasing2 to the level manager.
 */
using UnityEngine;

public class Lvl6_5_Seq9 : TPSGameplaySequence
{
    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);
        TPSController._state.m_playerTargetHud.isActive = true;
        TPSController._state.m_weaponManager.ToggleHolstering(false);

        GameManager.inputManager.Enabled = true;
        GameManager.guiManager.Enabled = true;

        // There is no m_isContinuedSequence check here, so a continued start sends PlayChasing2
        // again as well.
        GameManager.levelManager.SendMessage("PlayChasing2", SendMessageOptions.DontRequireReceiver);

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
