/*
 * Plays its audio at start and again each time a random interval between timeIntervalMin and
 * timeIntervalMax seconds has passed, choosing a new interval after each play.
 */
using UnityEngine;

public class PlayAudioInIntervalScript : MonoBehaviour {
	
	private float currentTime = 0;
	private float fixedTime = 0;
	
	public float timeIntervalMin =5.0f;
	public float timeIntervalMax =10.0f;

	// Use this for initialization
	void Start () {
		currentTime = 0;
		fixedTime = Random.Range(timeIntervalMin,timeIntervalMax);
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
		currentTime += Time.deltaTime;
		
		// Example: with fixedTime 7.3, the sound plays on the first frame past 7.3 seconds, then
		// the count restarts at 0 and the overrun is dropped.
		if(currentTime > fixedTime)
		{
			audio.Play();
			currentTime = 0;
			fixedTime = Random.Range(timeIntervalMin,timeIntervalMax);
		
		}
	}
}
