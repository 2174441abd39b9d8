/*
 * Ends the stretch after a wait. SequenceStart starts EndInTime, which reports success after
 * m_endSequenceWaitTime seconds (7 by default). The other members do nothing.
 */
using UnityEngine;
using System.Collections;

public class Lvl6_1_Seq19 : TPSGameplaySequence {

    public float m_endSequenceWaitTime = 7f;

    #region ISequence Members
    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);
        StartCoroutine(EndInTime(m_endSequenceWaitTime));
    }

    public override void SequenceEnd() {
    }

    public override void SequencePause() {
    }

    public override void SequenceResume() {
    }

    public override void SequenceStartFromScratch(Object a_gameData) {
    }

    public override void TriggerSequenceEnd(bool result) {
    }
    #endregion
	
	
	IEnumerator EndInTime(float time)
    {
        // WaitForSeconds uses scaled time, so a Time.timeScale below 1 makes the wait longer.
        yield return new WaitForSeconds(time);

        // end level
        m_gmpyManager.SequenceResult(true);
    }
	
}
