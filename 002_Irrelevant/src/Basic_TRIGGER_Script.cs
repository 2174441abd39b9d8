using UnityEngine;

public class Basic_TRIGGER_Script : MonoBehaviour {
	public GameObject m_collider;
	public GameSequence currentSequence; // GameSequence which is controlling this script - Trigger using needs a reference to set call end sequence which is located in GameSequence which is to be triggered
	public bool deactivateSelfOnTrigger = false;// flag to allow script to destroy or deactivate itself
	public bool endSequence = false;
	
	public GameObject[] objectToEnable;//objects to enable
	public GameObject[] objectToDisable;//objects to disable
	
	public GameObject audioSource=null;
	
	void OnTriggerEnter(Collider player)
	{
		// Matches by tag, so any object sharing m_collider's tag will fire this trigger.
		if(player.gameObject.tag == m_collider.tag)
		{
			// The steps run in this order: audio, enable, disable, end the sequence, then switch
			// off this trigger.
			PlayAudioSource();
			EnableObjects();
			DisableObjects();
			EndSequence();
			DeactivateSelf();
		}
	}
	
	//functions to enable a set of gameobjects
	private void EnableObjects()
	{
		for(var idx = 0; idx < objectToEnable.Length;idx++)
		{
			if(objectToEnable[idx] != null)
			{
				var obj = objectToEnable[idx];
				obj.SetActiveRecursively(true);
			}
		}
	}
	
	//function to disable a set of gameobjects
	private void DisableObjects()
	{
		for(var idx = 0; idx < objectToDisable.Length;idx++)
		{
			if(objectToDisable[idx] != null)
			{
				var obj = objectToDisable[idx];
				obj.SetActiveRecursively(false);
			}
		}
	}
		
	//function to deactivate the gamobject to attched this script itself
	private void DeactivateSelf()
	{
		if(deactivateSelfOnTrigger)
		{
			gameObject.SetActiveRecursively(false);
			Destroy(this);
		}
	}

	//Function to call GameSequence to end the current sequence
    private void EndSequence()
    {
        // The sequence is ended only while its GameObject is active.
        if(endSequence && currentSequence != null && currentSequence.gameObject.active)
        {
        	currentSequence.TriggerSequenceEnd(true);
	}
    }
    
    //function to play audio
    private void PlayAudioSource()
    {
    	if(audioSource == null)
    	{return;}
    	// Does not restart a clip that is already playing.
    	if(audioSource.audio.isPlaying == false)
    	{	
    		audioSource.audio.Play();
    	}
    }
}
