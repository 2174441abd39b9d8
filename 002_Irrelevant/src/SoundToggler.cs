/*
 * Turns the scene's SoundController on when anything enters this trigger and off when it leaves,
 * fading over fadeTime seconds.
 */
using UnityEngine;

public class SoundToggler : MonoBehaviour
{
	SoundController soundScript ;
	public float fadeTime = 1.0f;
	
	void Start()
	{
		soundScript = FindObjectOfType(typeof(SoundController))as SoundController;
	}
	
	void OnTriggerEnter()
	{
		soundScript.ControlSound(true,fadeTime);
	}
	
	void OnTriggerExit()
	{
		soundScript.ControlSound(false,fadeTime);
	}
}
