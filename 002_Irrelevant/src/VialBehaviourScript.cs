/*
 * Spinning collectible. The first matching trigger entry plays its sound, hides the renderer and
 * may queue a tutorial message. Once the sound has finished, Update deactivates the object and
 * saves the sequence's level data. The message chosen depends on name and on the red, green and
 * blue counts in currentSequence.objectList.
 */
using UnityEngine;

public class VialBehaviourScript : MonoBehaviour {
	public string name = string.Empty;
	public GameObject bagReff;
	public GameObject m_collider;
	public Lvl6_3_Seq8 currentSequence;
	
	public Renderer renderer;
	
	public TutorialMassageManager messageManager;
	
	private bool objectCollected;
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate(Vector3.up * 120 * Time.deltaTime);
		// Waiting for the clip to end keeps the object active, because deactivating its GameObject
		// would stop the AudioSource.
		if(!audio.isPlaying && objectCollected)
		{
			gameObject.active = false;
			gameObject.SetActiveRecursively(false);
			if(currentSequence!=null)
			{
				currentSequence.SaveLevelData();
			}
		}
	}
	
	void OnTriggerEnter (Collider player)
	{
		if (player.gameObject.tag == m_collider.gameObject.tag && objectCollected == false)
		{
			audio.Play();
			objectCollected = true;
			renderer.enabled = false;
			ObjectCollected();
		}
	}
	
	void ObjectCollected()
	{
		if(currentSequence == null)
		{
			return;
		}
		int flasksObtained = currentSequence.objectList.red + currentSequence.objectList.green + currentSequence.objectList.blue;
		int bagsObtained = currentSequence.objectList.bag;
		
		if(name == "BAG")
		{
			if(flasksObtained > 0)
			{
				messageManager.AddMessage(10);
			}
		}
		else 
		{
			// Counts other than 1, 2 or 3 queue no message, and message 9 also needs bagReff to be
			// active.
			switch(flasksObtained)
			{
				case 1:
				if(bagReff.active)
				{
					
					messageManager.AddMessage(9);
				}
				break;
				case 2:
				messageManager.AddMessage(8);
				break;
				case 3:
				messageManager.AddMessage(7);
				break;
			}
		}
	}
}
