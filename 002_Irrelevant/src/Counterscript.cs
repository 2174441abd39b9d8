/*
 * Shows the mission objective for eight seconds, then counts down on this object's GUIText until
 * the time runs out or MissionCompleted is called. Failure shows a message and reloads Driving
 * after eight seconds. Success shows a message and, eight seconds later, a new objective.
 */
using UnityEngine;
using System.Collections;



public class Counterscript: MonoBehaviour
{
	
	bool MissionFailed = false;
	bool MissionDisplayed = false;
	bool allFilesCollected = false;
	float startTime = 0.0f;
	float timeRemaining = 0.0f;
	IEnumerator MStart()
	{
		guiText.text = "Mission Objective:  Collect 7 BriefCases within the given time.";
		yield return new WaitForSeconds (8);
		MissionDisplayed = true;
		
	}

	void Start()
	{		
		startTime = 105.0f;
		StartCoroutine("MStart"); 
	 		      
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!MissionFailed&&MissionDisplayed)
     		  DoCountdown();
		
    }
 	
    void DoCountdown()
    {       
		// The time is measured from level load, so the eight-second intro counts against it. For
		// example, 50 s after load leaves 105 - 50 + 5 = 60, shown as 1:00.
		timeRemaining = startTime - (Time.timeSinceLevelLoad) + 5;
  		if(timeRemaining < 0)
		{ 			
			timeRemaining = 0;
			MissionFailed = true;
		}
		
        ShowTime();
        
    }
    
    void ShowTime()
    {
		int minutes = ((int)timeRemaining / 60);
        int seconds = ((int)timeRemaining % 60);

		string countDown = minutes + ":";
		countDown += seconds.ToString("D2");
		
		string strFailed = "Mission Failed!";
				
		// Setting MissionFailed, or clearing MissionDisplayed on success, stops Update from
		// calling DoCountdown, so each ending coroutine starts only once.
		if(MissionFailed)
		{
			guiText.text = strFailed;
			StartCoroutine("MFailed");
		}
		else if (allFilesCollected)
		{
			guiText.text = "Mission Successful!";
			MissionDisplayed = false;
			StartCoroutine("MCompleted");
		}
		else
		{
		guiText.text = countDown;
		}

	}	

	
	void MissionCompleted() 
	{ 
		allFilesCollected = true;
		
	}
	
	IEnumerator MFailed()
	{
		yield return new WaitForSeconds (8);
		Application.LoadLevel("Driving");
	}

	IEnumerator MCompleted()
	{
		yield return new WaitForSeconds(8);
		guiText.text = "Mission Objective: Drive to Interpol office";
	}
}		
