using UnityEngine;

/// <summary>
/// Gameplay step that restores player control and sends PlayChasing2 to the level manager only when
/// the step is not a continued one.
/// </summary>
public class Lvl6_5_Seq8 : TPSGameplaySequence
{
    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);

        TPSController._state.m_playerTargetHud.isActive = true;
        TPSController._state.m_weaponManager.ToggleHolstering(false);

        GameManager.inputManager.Enabled = true;
        GameManager.guiManager.Enabled = true;

        // m_isContinuedSequence comes from the base class. When it is true the message is skipped,
        // so PlayChasing2 fires only on a start where the flag is false.
        if (!m_isContinuedSequence)
        {
            GameManager.levelManager.SendMessage("PlayChasing2", SendMessageOptions.DontRequireReceiver);
        }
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
