/*
 * Keeps this object across scene loads and, on Awake, starts a white fade through the sibling
 * FadingLevel component.
 */
using UnityEngine;

public class CallFade : MonoBehaviour 
{
	
	FadingLevel fader;

	void Awake()
	{
		// Make this script persistent
		DontDestroyOnLoad(gameObject);
		
		fader = GetComponent<FadingLevel>();
		fader.FaderInGame(Color.white, 10.0f,0);
	}

	void Update()
	{
	}
}
