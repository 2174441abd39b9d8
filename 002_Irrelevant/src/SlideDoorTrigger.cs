/*
 * While the player is inside this trigger, Fire1 is turned off, Turret is turned on, and a
 * tutorial message may be queued. Releasing Turret there plays the sound, restores the buttons and
 * opens door, then this trigger removes itself. Leaving the trigger restores the buttons without
 * opening the door.
 */
using UnityEngine;

public class SlideDoorTrigger : MonoBehaviour {
	
	public SingleDoorSliderScript door;
	public TutorialMassageManager MsgManager;
	
	public GameObject audioSource;
	
	/// <summary>
	/// -1 means no message; MsgManager must also be set for a message to be queued.
	/// </summary>
	public int messageNumber = -1;
	
	private bool checkForOpen;
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player")
		{
			// Customize Button Action here.....
			GameManager.inputManager.setButtonState(GameButton.Fire1, false);
			
			GameManager.inputManager.setButtonState(GameButton.Turret, true);
			
			checkForOpen = true;
			
			// Can be commented if MassageManager Is not used....
			if(MsgManager != null && messageNumber != -1)
			{
				MsgManager.AddMessage(messageNumber);
			}
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.tag == "Player")
		{
			
			// Customize Button Action here.....
			GameManager.inputManager.setButtonState(GameButton.Fire1, true);
			
			GameManager.inputManager.setButtonState(GameButton.Turret, false);
			
			checkForOpen = false;
		}
	}
	
	void FixedUpdate()
	{
		if (checkForOpen)
		{
			if (GameManager.inputManager.getButtonUp(GameButton.Turret))
			{
				OpenDoorAndDestroySelf();
				checkForOpen=false;
			}
		}
	}
	
	
	private void OpenDoorAndDestroySelf()
	{
		PlayAudioSource();
		
		// Customize Button Action here.....
		GameManager.inputManager.setButtonState(GameButton.Fire1, true);
		
		GameManager.inputManager.setButtonState(GameButton.Turret, false);
		
		door.OpenDoor();
		
		// With the component destroyed, OnTriggerExit no longer runs and the door cannot be opened
		// a second time from here.
		gameObject.SetActiveRecursively(false);
		Destroy(this);
	}
	
	private void PlayAudioSource()
	{
		if(audioSource == null)
		{
			return;
		}
		
		if (!audioSource.audio.isPlaying)
		{
			audioSource.audio.Play();
		}
	}
}
