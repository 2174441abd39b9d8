/*
 * Gameplay step whose start matches the other PlayChasing1 steps: target HUD on, holstering false,
 * input and GUI enabled, then PlayChasing1 sent to the level manager.
 */
using UnityEngine;

public class Lvl6_5_Seq4 : TPSGameplaySequence
{
    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);
        TPSController._state.m_playerTargetHud.isActive = true;
        TPSController._state.m_weaponManager.ToggleHolstering(false);

        GameManager.inputManager.Enabled = true;
        GameManager.guiManager.Enabled = true;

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
        // The result is logged before it is passed on, so each end of this step shows up in the
        // console with its outcome.
        Debug.Log("entered into end SEq4:"+result);
        m_gmpyManager.SequenceResult(result);
    }
}
