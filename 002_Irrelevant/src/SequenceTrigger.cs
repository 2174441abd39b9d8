/*
 * Forwards this object's trigger callbacks to a gameplay sequence, tagged with m_triggerId, with
 * each event type switchable; the object can destroy itself after an enter or exit.
 */
using UnityEngine;

public class SequenceTrigger : MonoBehaviour 
{
	public GameplaySequence m_sequence;
	
	/// <summary>
	/// Passed unchanged with every call so the sequence can tell its triggers apart.
	/// </summary>
	public int m_triggerId = -1;
	
	// the sequence receives information about this trigger box based on some events listed below
	public bool m_enter   = true;
	public bool m_stay    = true;
	public bool m_exit    = true;
	
	// flags
	public bool m_deleteAfterEnter = false;
	public bool m_deleteAfterExit = false;
	
	private void OnTriggerEnter(Collider a_collider)
	{
		if(m_enter)
		{
			m_sequence.OnSequenceTriggerEnter(m_triggerId, a_collider);
		}
		// Destruction happens whether or not the enter was forwarded.
		if(m_deleteAfterEnter)
		{
			Destroy(gameObject);
		}
	}
	
	private void OnTriggerStay(Collider a_collider)
	{
		if(m_stay)
		{
			m_sequence.OnSequenceTriggerStay(m_triggerId, a_collider);
		}
	}
	
	private void OnTriggerExit(Collider a_collider)
	{
		if(m_exit)
		{
			m_sequence.OnSequenceTriggerExit(m_triggerId, a_collider);
		}
		if(m_deleteAfterExit)
		{
			Destroy(gameObject);
		}
	}
}
