using UnityEngine;

/// <summary>
/// Plays soundToPlay through HypeSoundManager when this component is disabled. With onDelete set it
/// plays only while the object is still active; otherwise it plays only when the object itself is
/// being deactivated.
/// </summary>
public class PlayClipOnDisable : MonoBehaviour {

	public AudioClip soundToPlay;
	public bool onDelete = false;
	
	void OnDisable()
	{
		if(onDelete)
		{
			if(gameObject.active)
				HypeSoundManager.PlayAndDestroy(soundToPlay, transform, SoundType.SFX, false);	
		}	
		else
		{
			
			if(!gameObject.active)
				HypeSoundManager.PlayAndDestroy(soundToPlay, transform, SoundType.SFX, false);
		}
	}
}
