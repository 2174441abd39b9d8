/*
 * Wraps one clip in an AudioSource added to a host GameObject. Init creates a non-looping source
 * that does not play on awake, and Play triggers it, so Init must run first. Without a clip, Init
 * adds nothing and Play does nothing.
 */
using System;  
using UnityEngine;  

[Serializable] 

public class AISoundObject  {
	[SerializeField]	
	public AudioClip soundfile;
	[SerializeField]
	public AudioRolloffMode audioRolloffMode;
	private AudioSource audioSource;
	[HideInInspector]
	public GameObject gameObject;
	[SerializeField]
	public float soundVolume = 1.0f;

	
	public void Play() {
		if( soundfile != null )  {
			audioSource.Play();
		}	    		
	}
	
	public void Init( GameObject parentObject ) {
		gameObject = parentObject;
		Init();	
	}
	
	public void Init() {
		if( soundfile != null ) {
			audioSource = gameObject.AddComponent( "AudioSource" ) as AudioSource;
			audioSource.clip = soundfile;
			audioSource.loop = false;
			audioSource.volume = soundVolume;			
			audioSource.playOnAwake = false;
			audioSource.rolloffMode = audioRolloffMode;
		}
	}		
}
