/*
 * Turns the scene's car SoundManager on when anything enters this trigger and off when it leaves,
 * fading over fadeTime seconds.
 */
using UnityEngine;

public class SoundToggler : MonoBehaviour
{
	SoundManager soundScript ;
	public float fadeTime = 1.0f;
	
	void Start()
	{
		soundScript = FindObjectOfType(typeof(SoundManager))as SoundManager;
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
