/*
 * Base class for trigger-volume pickups. Awake sets the "Pickup" layer and tag. When a collider
 * tagged "Player" enters or exits, it gets an OnPickupEnter or OnPickupExit message carrying this
 * pickup's collider. Subclasses supply the pickup action and the data.
 */
using UnityEngine;

public abstract class Pickup : MonoBehaviour {

	protected PickupType m_Type;
	

	
	public PickupType Type
	{
		get 
		{ 
			return m_Type;
		} 
	}
	
	public virtual void Awake()
	{
		// Set pickup layer
		gameObject.layer = LayerMask.NameToLayer("Pickup");
		gameObject.tag = "Pickup";
	}
	
	void OnTriggerEnter(Collider a_collider)
	{
		
		// Only respond to the player
		if (a_collider.gameObject.tag == "Player")
		{
			a_collider.SendMessage("OnPickupEnter",this.collider, SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	void OnTriggerExit(Collider a_collider)
	{
		if (a_collider.gameObject.tag == "Player")
		{
			a_collider.SendMessage("OnPickupExit",this.collider, SendMessageOptions.DontRequireReceiver);	
		}
	}
	

	public abstract void pickupObject();
	public abstract object getPickupData();
}
