/*
 * Forwards trigger enter and exit of any collider to the linked turret. If no turret is set, Start
 * asserts and deactivates this object, so it stops receiving trigger callbacks.
 */
using UnityEngine;

public class TurretTrigger : MonoBehaviour 
{
    public Turret m_TurretRef;
	
	// Use this for initialization
	void Start () 
    {
		if( m_TurretRef == null )
		{
			TELSALIA.Utilities.Assert("Turret undefined! Shutting down.");
			gameObject.active=false;
		}
	}

    void OnTriggerEnter(Collider a_collider)
    {
        m_TurretRef.OnTurretTriggerEnter(a_collider);
    }

    void OnTriggerExit(Collider a_collider)
    {
        m_TurretRef.OnTurretTriggerExit(a_collider);
    }
}
