using UnityEngine;

/// Ultra simple fire script
public class AutoRPGTrigger : MonoBehaviour
{
	/// <summary>
	/// Calls StartFire with the configured shot type when a collider whose tag matches m_triggerTag
	/// enters, but only while the connected AutoRPG's object is active.
	/// </summary>
	public AutoRPG connectedRPG = null;
	public string m_triggerTag = null;
	public ThugRPGType m_rpgShotType = ThugRPGType.Follow; 
	void OnTriggerEnter(Collider a_collider) 
	{
		if(a_collider.tag == m_triggerTag
			&& connectedRPG.gameObject.active)
		{
			connectedRPG.StartFire(m_rpgShotType , true);
		}
	}

}
