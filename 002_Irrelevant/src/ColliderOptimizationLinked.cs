/*
 * Enables the colliders under another transform when something enters this trigger and disables
 * them when it exits, and can disable them in Awake. Every collider found is toggled. With no
 * colliders transform assigned, Enable and Disable change only isEnabled, which turns repeated
 * enter or exit events into no-ops.
 */
using UnityEngine;
using System.Collections;

public class ColliderOptimizationLinked : MonoBehaviour
{
	public Transform colliders;
	Collider[] m_colliders;
	public bool m_disableOnStart = false;
	int i;
	int len;
	
	bool isEnabled = true;
	
	void Awake()
	{
		if(colliders != null)
		{
			m_colliders = colliders.GetComponentsInChildren<Collider>();
			len = m_colliders.Length;
		}
		if(m_disableOnStart)
		{			
			StartCoroutine(Disable());
		}
	}
	
	void OnTriggerEnter (Collider a_collider)
	{		
		if(isEnabled){return;}
		Debug.Log("Enabling");
		StartCoroutine(Enable());
	}
	
	void OnTriggerExit (Collider a_collider)
	{
		if(!isEnabled){return;}
		Debug.Log("Disabling");
		StartCoroutine(Disable());
	}
	
	IEnumerator Enable()
	{
		if(colliders != null)
		{
			for(i = 0; i < len; i++)
			{
				if(m_colliders[i] != null)
				m_colliders[i].enabled = true;	
			}
		}
		
		isEnabled = true;
		yield return 1;		
	}
	
	IEnumerator Disable()
	{
		if(colliders != null)
		{
			for(i = 0; i < len; i++)
			{
				if(m_colliders[i] != null)
				m_colliders[i].enabled = false;	
			}
		}		
		isEnabled = false;
		yield return 1;
	}
}
