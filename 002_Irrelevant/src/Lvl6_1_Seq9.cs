/*
 * Runs a cutscene. At start it turns hutGatePivot 92 degrees about its local up axis. At the end
 * it activates each object in m_objectsToStay and makes its BoxCollider solid. The cutscene's end
 * reports success, and TriggerSequenceEnd is ignored.
 */
using UnityEngine;

public class Lvl6_1_Seq9 : CutsceneSequence {

    public Transform hutGatePivot;
    public GameObject[] m_objectsToStay;


    public override void Update()
    {
        if (m_isActive)
        {
            base.Update();
        }
    }

    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);

        hutGatePivot.Rotate(Vector3.up, 92);
    }

    public override void SequenceEnd() {
        base.SequenceEnd();

        // With an empty list, there is nothing to restore.
        if (m_objectsToStay.Length == 0)
            return;

        foreach (GameObject obj in m_objectsToStay) {
            obj.SetActiveRecursively(true);
            // Each listed object must carry a BoxCollider, otherwise GetComponent returns null and
            // this line throws.
            obj.GetComponent<BoxCollider>().isTrigger = false;
        }

    }

    public override void SequencePause() {
    }

    public override void SequenceResume() {
    }

    public override void SequenceStartFromScratch(Object a_gameData) {
    }
    

    protected override void OnCutsceneEvent(int a_eventId)
    {
        
    }

    protected override void OnCutsceneEnd()
    {
        m_gmpyManager.SequenceResult(true);
    }

    public override void TriggerSequenceEnd(bool result) {
    }

}
