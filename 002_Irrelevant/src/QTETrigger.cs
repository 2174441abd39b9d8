/*
 * Forwards trigger enter and exit events, for any collider, to the assigned TestQTESequence.
 */
using UnityEngine;
using TELSALIA;

public class QTETrigger : MonoBehaviour {

    public TestQTESequence m_seqRef;

	void Start ()
	{
        if (m_seqRef == null)
        {
            Utilities.Assert("Sequence undefined! Shutting down.");
            // Deactivated when no sequence is set, so the trigger callbacks never run against a
            // null m_seqRef.
            this.gameObject.active = false;
        }
	}
	
    void OnTriggerEnter(Collider a_collider)
    {
        m_seqRef.OnQTETriggerEnter(a_collider);
    }

    void OnTriggerExit(Collider a_collider)
    {
        m_seqRef.OnQTETriggerExit(a_collider);
    }
}
