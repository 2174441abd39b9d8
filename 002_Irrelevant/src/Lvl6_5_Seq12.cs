/*
 * Gameplay step that adds nothing to the base start and leaves end, pause and resume empty, so a
 * result reaches the gameplay manager only when something calls TriggerSequenceEnd.
 */
using UnityEngine;

public class Lvl6_5_Seq12 : TPSGameplaySequence
{
    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);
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
