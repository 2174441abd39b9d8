/*
 * Switches a level section by trigger: entering enables a laser object, the section's colliders
 * and the registered AI objects, and exiting disables them. AIs register themselves through
 * AIEnabledInTrigger and AIDisabledInTrigger into a fixed array of aiLength slots. Disable calls
 * GoingToDisable before deactivating each AI, so the AI's OnDisable skips unregistering and Enable
 * can bring it back.
 */
using UnityEngine;
using System.Collections;

public class Level3OptScript : MonoBehaviour
{
	public GameObject laserObj;
	public bool m_disableOnStart = false;
	Collider[] m_colliders;
	public Transform colliderParent;
	int i;
	int len;
	
	AIOptimizer_L3[] ais;
	bool initialized = false;
	public int aiLength = 8;
	
	bool isEnabled = true;
	
	
	void OnEnable ()
	{
		// Setup runs on the first enable only, so enabling this object again keeps the AIs already
		// registered.
		if(initialized){return;}
		
		 m_colliders = colliderParent.GetComponentsInChildren<Collider>();
		len = m_colliders.Length - 1;
		System.Array.ConstrainedCopy(m_colliders, 1, m_colliders, 0, len);
		
		ais = new AIOptimizer_L3[aiLength];
		Debug.Log("Colliders in group " + name + " - " + len);
		if(m_disableOnStart)
		{
			StartCoroutine(Disable());
		}
		
		initialized = true;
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
		if(laserObj != null)
		{
			laserObj.SetActiveRecursively (true);
		}
		
		for(i = 0; i < len; i++)
		{			
			m_colliders[i].enabled = true;			
		}
		for(i = 0; i < aiLength; i++)
		{
			if (ais[i] != null)
			{
				ais[i].gameObject.SetActiveRecursively	(true);
			}
		}
		isEnabled = true;
		yield return 1;		
	}
	
	IEnumerator Disable()
	{
		if(laserObj != null)
		{
			laserObj.SetActiveRecursively (false);
		}
		for(i = 0; i < len; i++)
		{
			m_colliders[i].enabled = false;	
		}
		
		for(i = 0; i < aiLength; i++)
		{
			if (ais[i] != null)
			{	
				ais[i].GoingToDisable();
				ais[i].gameObject.SetActiveRecursively	(false);
			}
		}
		isEnabled = false;
		yield return 1;
	}
	
	public void AIEnabledInTrigger (AIOptimizer_L3 ai)
	{
		// A repeat registration is ignored; otherwise the AI takes the first empty slot, and with
		// all aiLength slots full the AI is not tracked at all.
		for (i = 0; i < aiLength; i++)
		{
			if (ais[i] == ai)
				return;
		}
		for (i = 0; i < aiLength; i++)
		{
			if (ais[i] == null)
			{
				ais[i] = ai;
				return;
			}
		}
	}
	
	public void AIDisabledInTrigger (AIOptimizer_L3 ai)
	{
		for (i = 0; i < aiLength; i++)
		{
			if (ais[i] == ai)
			{
				ais[i] = null;
				return;
			}
		}
	}
	
	
	
	
}
