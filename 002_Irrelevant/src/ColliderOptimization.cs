/*
 * Turns child colliders and a separate set of rigidbody objects on when something enters this
 * trigger and off when it exits, and can turn them off from the start. isEnabled makes repeated
 * enter or exit events no-ops. Both coroutines finish all their work before their first yield.
 */
using UnityEngine;
using System.Collections;

public class ColliderOptimization : MonoBehaviour
{
	Collider[] m_colliders;
	public bool m_disableOnStart = false;
	public Transform rigidbodies;
	int i;
	int len;
	int rlen;
	
	Rigidbody[] m_rigidbodies;
	
	bool isEnabled = true;	
	
	void Start()
	{
		m_colliders = GetComponentsInChildren<Collider>();
		len = m_colliders.Length - 1;
		
		// Shifts the array down one slot so the loops over the first len entries skip the first
		// collider found; e.g. [A,B,C,D,E] becomes [B,C,D,E,E] with len 4, and the loops cover B
		// to E.
		System.Array.ConstrainedCopy(m_colliders, 1, m_colliders, 0, len);
		
		if(rigidbodies != null)
		{
			m_rigidbodies = rigidbodies.GetComponentsInChildren<Rigidbody>();
			rlen = m_rigidbodies.Length;
		}		
		if(m_disableOnStart)
		{
			StartCoroutine(Disable());
		}
	}
	
	void OnTriggerEnter (Collider a_collider)
	{		
		if(isEnabled){return;}
		StartCoroutine(Enable());
	}
	
	void OnTriggerExit (Collider a_collider)
	{
		if(!isEnabled){return;}
		StartCoroutine(Disable());
	}
	
	IEnumerator Enable()
	{
		
		for(i = 0; i < len; i++)
		{
			if(m_colliders[i] != null)
			m_colliders[i].enabled = true;	
		}
		if(m_rigidbodies != null)
		{
			for(i = 0; i < rlen; i++)
			{
				if(m_rigidbodies[i] != null)
				{
					m_rigidbodies[i].gameObject.SetActiveRecursively(true);					
					m_rigidbodies[i].Sleep();					
				}
			}	
		}
		
		isEnabled = true;
		yield return 1;		
	}
	
	IEnumerator Disable()
	{
		for(i = 0; i < len; i++)
		{
			if(m_colliders[i] != null)
				m_colliders[i].enabled = false;	
		}
		if(m_rigidbodies != null)
		{
			for(i = 0; i < rlen; i++)
			{
				if(m_rigidbodies[i] != null)
				{
					m_rigidbodies[i].gameObject.SetActiveRecursively(false);					
				}
			}	
		}
		isEnabled = false;
		yield return 1;
	}
}
