/*
 * Test quick-time sequence. QTETrigger reports when a collider is inside its trigger, and Update,
 * while the sequence is inactive, shows a prompt and starts the QTE when Q is held. Starting calls
 * the base SequenceStart with no data, switches only the player provider to QTEPlayerProvider and
 * sets m_active.
 */
using UnityEngine;

/*
 * Testing for new QTE
 * 
 */
 
public class TestQTESequence : QuicktimeSequence
{
    bool m_playerInTrigger;
	public override void SequenceStart (SequenceData a_seqData)
    {
		base.SequenceStart (a_seqData);
    }
	
	public override void SequenceStartFromScratch (Object a_gameData)
    {
    }
	
	public override void SequencePause ()
    {
    }
	
	public override void SequenceResume ()
    {
    }
	
	public override void SequenceEnd ()
    {
        base.SequenceEnd();
    }

    public override void TriggerSequenceEnd(bool a_success)
    {
    }
	
	public override void OnEnterState (int a_stateId)
    {
    }
	
	public override void OnUpdateState (int a_stateId, float a_time)
    {
    }
	
	public override void OnExitState (int a_stateId)
    {
    }
	
	public override void OnEnterTransition (int a_tranId)
    {
    }
	
	public override void OnUpdateTransition (int a_tranId, float a_time)
    {
    }
	
	public override void OnExitTransition (int a_tranId)
    {
    }

    public override void Update()
    {
        base.Update();
        // base.Update runs first. Once startQTE sets m_active, this branch stops, so holding Q
        // over several frames starts the QTE once.
        if (!m_active)
        {
            if (m_playerInTrigger)
            {
                TELSALIA.Utilities.Assert("Press 'q' to start QTE");
                if (Input.GetKey(KeyCode.Q))
                {
                    TELSALIA.Utilities.Assert("Starting QTE");
                    startQTE();
                }
            }
        }
    }

    void startQTE()
    {
        base.SequenceStart(null);
        ProviderController.providerControl.RequestChangeProvider(typeof(QTEPlayerProvider), null);
        m_active = true;
    }


    public void OnQTETriggerEnter(Collider a_collider)
    {
        // The collider is not inspected, so any collider entering or leaving changes the flag.
        m_playerInTrigger = true;
    }

    public void OnQTETriggerExit(Collider a_collider)
    {
        m_playerInTrigger = false; ;
    }
}
