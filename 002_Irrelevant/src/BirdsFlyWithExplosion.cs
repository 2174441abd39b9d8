using UnityEngine;

/// <summary>
/// Ambient bird sound of the beam walk: plays once ActiveSound is set, and goes when DestroySound is set.
/// </summary>
public class BirdsFlyWithExplosion : MonoBehaviour
{
	public bool ActiveSound;
	public bool DestroySound;
	
	void Update()
	{
		if(ActiveSound)
		{
			ActiveSound = false;
			audio.Play();
		}
		if(DestroySound)
			Destroy(gameObject);
	}
}
