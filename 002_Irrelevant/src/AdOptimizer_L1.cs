using UnityEngine;
using System.Collections;

/// <summary>
/// Pauses or resumes ad refresh as gameplay sequences start and end.
/// </summary>
public class AdOptimizer_L1 : MonoBehaviour {

	private GameObject m_adAdapter;
	private bool adsAvailable = false;
	
	bool isScreenSizeSmall = true;
	public int minScreenSizeForSmall = 700;
	
	// Use this for initialization
	void Start () {
		m_adAdapter = GameManager.gameManager.m_adAdapter;
		// Without an ad adapter from the game manager the component removes itself.
		adsAvailable = m_adAdapter != null;
		
		if(adsAvailable)
			Debug.Log("Ad optimizer enabled!");
		else
			Debug.Log("Ad optimizer disabled!");
		
		// Destroy takes effect at end of frame, so the rest of Start still runs and subscribes the
		// listener.
		if(!adsAvailable)
			Destroy(this);
		
		// isScreenSizeSmall starts true and turns false above 700 pixels of height; nothing else
		// here reads it.
		if(Screen.height > minScreenSizeForSmall)
			isScreenSizeSmall = false;
		
		(GameManager.levelManager as GameLevel).m_gameplayMgr.sequenceListener += OnGameplaySequenceChange;
	}
	
	
	/// <summary>
	/// Sequences not listed, and change types not handled in a case, leave the ad state as it was.
	/// </summary>
	private void OnGameplaySequenceChange(int a_sequenceId, GameplaySequenceChangeType a_changeType)
	{
		//If no ads don't do anything
		if (!adsAvailable)
			return;
		
		Debug.Log("Sequence Event : " + a_sequenceId + " - " + a_changeType);
		
		switch(a_sequenceId)
		{
		case 1:
			//Sequence starts
			if(a_changeType == GameplaySequenceChangeType.Start)
			{
				setAdState(true);
			}
			else if(a_changeType == GameplaySequenceChangeType.End)
			{
				
				setAdState(false);
			}
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			//Seq 4 is car tutorial
			if(a_changeType == GameplaySequenceChangeType.Start)
			{
				setAdState(true);
			}
			//Seq 4 end
			else if(a_changeType == GameplaySequenceChangeType.End)
			{
				setAdState(false);
			}
			break;
		case 5:
			//Gameplay car
			break;
		case 6:
			//Seq 6 start
			if(a_changeType == GameplaySequenceChangeType.Start)
			{
				setAdState(true);
			}
			break;
		case 7:
			//Seq 7 start
			if(a_changeType == GameplaySequenceChangeType.Start)
			{
				setAdState(true);
			}
			break;
		// Sequence 8 inverts the usual pattern: ads stop at its start and resume at its end.
		case 8:
			//Seq 8 start
			if(a_changeType == GameplaySequenceChangeType.Start)
			{
				//No ad
				setAdState(false);
			}
			else if(a_changeType == GameplaySequenceChangeType.End)
			{
				//Ads
				setAdState(true);
			}
			
			break;
		case 9:
			//Seq 9 datacenter
			break;
		case 10:
			//Seq 10 is the main gameplay
			break;
		case 11:
			//Sequence where he discovers the truth
			break;
		// Only the end of sequence 12 is handled; its start leaves the ad state unchanged.
		case 12:
			//Walk into TV room
			if(a_changeType == GameplaySequenceChangeType.End)
			{
				//No ads!
				setAdState(false);
			}
			break;
		case 13:
			//Do mysterious video watch sequence
			if(a_changeType == GameplaySequenceChangeType.Start)
			{
				setAdState(false);
			}
			break;
		case 14:
			//Go out, enter into security vehicle, wait until moves out 
			break;
		case 15:
			
			if(a_changeType == GameplaySequenceChangeType.Start)
			{
				//No ads!
				setAdState(false);
				
			}
			
			//Open door of vehicle, drag the guard out and kill him
			break;
		case 16:
			//Wave against thugs
			break;
		}
	}

	/// <summary>
	/// DontRequireReceiver keeps a missing handler on the adapter from logging an error.
	/// </summary>
	private void setAdState(bool a_state)
	{
		if(a_state)
		{
			m_adAdapter.SendMessage("ResumeRefresh", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			m_adAdapter.SendMessage("PauseRefresh", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Shows ads for a_time seconds, then pauses refresh again.
	/// </summary>
	IEnumerator ShowAdForSomeTime(float a_time)
	{
		setAdState(true);
		
		yield return new WaitForSeconds(a_time);
		
		setAdState(false);
	}
}
