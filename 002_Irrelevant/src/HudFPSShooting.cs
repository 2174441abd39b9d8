/*
 * Shows the average frame rate over each updateInterval in the GUIText, coloured by speed and
 * followed by the InputTps debug text. Without a GUIText it disables itself in Start. Setting
 * isShaking replaces the next readout with a single white "isShaking" line.
 */
using UnityEngine;

public class HudFPSShooting : MonoBehaviour 
{ 
	
	public bool isShaking;
	public string DataString = string.Empty;
	public 	float 				xpos;
		
	#region private members 	

	public 		float 				updateInterval = 0.5f;
	
	private 	float 				accum; // FPS accumulated over the interval
	private 	int 				frames; // Frames drawn over the interval
	private 	float 				timeleft; // Left time for current interval
	
	#endregion
		
	void Start ()
	{		
		if( !guiText )
		{
			Debug.Log ("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}		
		xpos = 0;		
		timeleft = updateInterval;  
	}

	void Update ()
	{				
		timeleft -= Time.deltaTime;
		// Adds this frame's rate. With timeScale 1 and a 0.02 s frame that is 50, so the interval
		// average is accum/frames.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			guiText.text = format+InputTps.DataString;
			
			// Below 10 FPS is red, 10 up to but not including 30 is yellow, and 30 or more is
			// green.
			if(fps < 10)
				guiText.material.color = Color.red;
			else if(fps < 30)
				guiText.material.color = Color.yellow;
			else
				guiText.material.color = Color.green;
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
						 
			if(isShaking)
			{
				float xpos = 0.0f;
				string format1 = System.String.Format("isShaking",xpos);
				guiText.text = format1;
				guiText.material.color = Color.white;
				isShaking=false;
													
				}
		}
		
		
	}
}
