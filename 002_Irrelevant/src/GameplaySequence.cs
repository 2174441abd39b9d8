/*
 * Base for trigger-driven gameplay sequences: it hands out trigger ids, offers empty callbacks for
 * triggers to call, and on start records the incoming sequence data.
 */
using UnityEngine;

public abstract class GameplaySequence : GameSequence 
{
	public int m_currentTriggerId = 0;
	
	public int CurrentTriggerID
	{
		get
		{
			// Post-increment, so each read returns the current id and advances it: starting at 0,
			// reads give 0, 1, 2.
			return m_currentTriggerId++;
		}
	}
	
	protected bool m_isContinuedSequence = false;
	
	protected SequenceData m_loadedData = null;

	// triggers should call this function
	public virtual void OnObjectTriggerEnter(Collider other)
    {}
    public virtual void OnObjectTriggerExit(Collider other)
    {}
    public virtual void OnObjectTriggerStay(Collider other)
    {}
    
	// sequence triggers should call this function
    public virtual void OnSequenceTriggerEnter(int a_triggerId, Collider a_collider)
    {}
    public virtual void OnSequenceTriggerExit(int a_triggerId, Collider a_collider)
    {}
    public virtual void OnSequenceTriggerStay(int a_triggerId, Collider a_collider)
    {}
	
	public override void SequenceStart(SequenceData a_seqData)
	{
		Debug.Log("Gameplay Sequence start : " + a_seqData);
		
		// A null argument marks the sequence as continued; any non-null data marks it as not
		// continued.
		if(a_seqData == null)
		{
			m_isContinuedSequence = true;
		}
		else
		{
			m_isContinuedSequence = false;
		}
		
		m_loadedData = a_seqData;
	}
}
