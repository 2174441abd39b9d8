/*
 * Pass-through gameplay step: it logs, starts through the base class and at once reports success
 * to the gameplay manager, so it finishes inside its own start call.
 */
using UnityEngine;

public class Lvl6_5_Seq13_1 : TPSGameplaySequence
{

    bool movieStarted = false;
    bool isEnd = false;


    float timeToWait = 200;
    float timeBeforeMovie = 10;

    public string _movieName = string.Empty;

    public override void SequenceStart(SequenceData a_seqData)
    {
        Debug.Log("Seq 13 start");
        base.SequenceStart(a_seqData);
        // The gameplay manager receives the success result before SequenceStart returns.
        m_gmpyManager.SequenceResult(true);

    }

    public override void SequenceEnd()
    {

        Debug.Log("Seq 13 ends");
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
