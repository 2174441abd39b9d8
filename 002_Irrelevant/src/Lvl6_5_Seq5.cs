/*
 * Gameplay step that gives the player back control by turning on the target HUD, setting
 * holstering to false, and enabling input and the GUI. It then asks the level manager to run
 * PlayChasing1.
 */
using UnityEngine;

public class Lvl6_5_Seq5 : TPSGameplaySequence
{
    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);
        TPSController._state.m_playerTargetHud.isActive = true;
        TPSController._state.m_weaponManager.ToggleHolstering(false);

        GameManager.inputManager.Enabled = true;
        GameManager.guiManager.Enabled = true;

        // The message is sent on every start, including a continued one, unlike the PlayChasing2
        // send that is guarded by m_isContinuedSequence.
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
