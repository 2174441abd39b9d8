/*
 * Averages the frame rate over updateInterval seconds and writes it, together with several Vector2
 * values, to the attached GUIText. The text is coloured by speed. The private setters only store
 * values, and the next interval's text shows them. Without a GUIText, the component disables
 * itself at Start.
 */
using UnityEngine;

/// Attach this script as a parent to some UI text display elements.
public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5F;
	
	private float accum=0; // FPS accumulated over the interval
	private int frames=0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	public Vector2 Stearing;
	public Vector2 AccelDecel;
	public Vector2 stearingStickPosition;
	public Vector2 acceldecalStickPosition;
	
	// Use this for initialization
	void Start()
	{
		if( !guiText )
		{
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}
	public Vector2  mtempLDiff;
	public Vector2 mtempRDiff;
	// Update is called once per frame
	void Update ()
	{
		timeleft -= Time.deltaTime;
		// Adding timeScale divided by deltaTime per frame gives an instantaneous rate. For
		// example, 30 frames at 1/60 s each with timeScale 1 average to 60.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			guiText.text = format+"\nTempLDiff: "+ mtempLDiff + "\nTempRDiff : "+mtempRDiff+"\nStearing :"+Stearing+"\nAccelDecel :"+AccelDecel+ "\nstearingStickPosition :"+ stearingStickPosition+"\nacceldecalStickPosition : "+acceldecalStickPosition;
			
			// Below 10 FPS the text is red, from 10 up to 30 it is yellow, and otherwise it is
			// green.
			if(fps < 10)
				guiText.material.color = Color.red;
			else 
				if (fps < 30)
					guiText.material.color = Color.yellow;
				else 
					guiText.material.color = Color.green;
			// All three counters are reset together, so each interval's average covers only its
			// own frames.
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
	
	private void SetStearing(Vector2 mPos)
	{
		Stearing = mPos;
	}
	
	private void SetAccelDecel(Vector2 mPos)
	{
		AccelDecel = mPos;
	}
	
	private void SendStearingStickPosition(Vector2 mPos)
	{
		stearingStickPosition = mPos;
	}
	private void SendacceldecalStickPosition(Vector2 mPos)
	{
		acceldecalStickPosition =mPos;
	}
	
	private void TempLDiff(Vector2 mPos)
	{
		mtempLDiff = mPos;
	}
	
	private void TempRDiff(Vector2 mPos)
	{
		mtempRDiff = mPos;
	}
}
