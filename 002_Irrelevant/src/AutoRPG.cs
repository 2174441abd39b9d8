/*
 * Fires one projectile from spawnPoint each time StartFire is called as active. The projectile
 * gets a LookAt component aimed at m_target, either once or repeatedly depending on the shot type.
 */
using UnityEngine;

/// Ultra simple fire script
public class AutoRPG : MonoBehaviour
{
   	public Transform m_target = null;
	public GameObject projectile = null;
	public Transform spawnPoint = null;
	
	private bool m_IsActive = false;
	public bool m_TriggerExit = false;
	private Transform targetOriginalTransform = null;

    void Start () 
	{
		m_IsActive = false;
		m_TriggerExit = false;	
		// Keeps the target assigned at start, so that ResetTarget can restore it after m_target is
		// changed.
		targetOriginalTransform = m_target;
	}

	public void StartFire(ThugRPGType a_shotType, bool isActive)
	{			
		// m_IsActive is set again from each call and cleared after a shot, so every active call
		// fires exactly one projectile.
		m_IsActive = isActive;
		
		if(a_shotType == ThugRPGType.Linear 
			&& m_IsActive)
		{
			m_IsActive = false;
			isActive = false;
			GameObject instantiatedProjectile = (GameObject)Instantiate(projectile, spawnPoint.position , spawnPoint.transform.rotation);
			// The component is added by its type name, and its target and mode are set right after
			// it is spawned.
			LookAt lookAt = (LookAt)instantiatedProjectile.AddComponent("LookAt");
			lookAt.m_target = m_target;
			lookAt.m_lookAtType = LookAtType.Once;
		}
		else if((a_shotType == ThugRPGType.Follow )
			&& m_IsActive) 
		{
			GameObject instantiatedProjectile = (GameObject)Instantiate(projectile, spawnPoint.position , spawnPoint.transform.rotation);
			LookAt lookAt = (LookAt)instantiatedProjectile.AddComponent("LookAt");
			lookAt.m_target = m_target;
			lookAt.m_lookAtType = LookAtType.Repeat;
			m_IsActive = false;
			isActive = false;
		}
		EndFire();
	}
	

	public void ResetTarget()
	{
		m_target = targetOriginalTransform;
	}
	
	public void EndFire()
	{
		if(!m_TriggerExit)
			return;	
		m_TriggerExit = false;
	}

}
