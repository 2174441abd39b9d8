using UnityEngine;

/// <summary>
/// Brings the player's saved settings (the sound volumes) back when the game starts.
/// </summary>
public class SettingsManager : MonoBehaviour
{
	void Start()
	{
		// No save file yet (first run) keeps the default volumes.
		GSFinalSaveData savedData = GetComponentInChildren<SaveManager>().StartAutoLoadRequest();
		if (savedData != null)
		{
			HypeSoundManager.BG_VOLUME = savedData.bgVolume;
			HypeSoundManager.SFX_VOLUME = savedData.sfxVolume;
			Debug.Log("Settings loaded : BG " + savedData.bgVolume + " SFX " + savedData.sfxVolume);
		}
	}
}
