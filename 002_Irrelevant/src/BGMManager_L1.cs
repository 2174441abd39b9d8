/*
 * Switches a level's background music between a non-shooting loop and a shooting loop, with an
 * opening and a closing cue between them, by handing AudioSources to the scene's HypeSoundManager.
 * PlayShooting and PlayNonShooting return at once if asked for the state already set. Otherwise
 * they run a handler coroutine that first loads the four clips from the level's asset bundle if
 * they are not loaded yet. m_state holds the target track, and m_playState says whether a
 * transition coroutine is still waiting out a cue. Transitions are started by string name, which
 * is what lets StopCoroutine with that same name cancel one while it is cueing.
 */
using UnityEngine;
using System.Collections;

public class BGMManager_L1 : MonoBehaviour 
{
	// Local
	private BGState_L1 m_state = BGState_L1.None;
	/// <summary>
	/// Cueing while StartShootingSequence or CrossFadeInNonShooting waits on a cue clip, Playing
	/// once the target loop has been handed to the sound manager.
	/// </summary>
	private BGPlayState m_playState;
	
	public string ShootingCueOpenPath;
	public string ShootingLoopPath;
	public string ShootingCueClosePath;
	public string NonShootingLoopPath;
	
	public string ShootingCueOpenName;
	public string ShootingLoopName;
	public string ShootingCueCloseName;
	public string NonShootingLoopName;
	
	public AudioSource m_ShootingCueOpen;
	public AudioSource m_ShootingLoop;
	public AudioSource m_ShootingCueClose;
	public AudioSource m_NonShootingLoop;
	
	private HypeSoundManager soundManager;
	// External
	bool m_audioLoaded;
	public bool m_loadOnStart = false;
	
	
	// Private
	private float sampleRate = 48000.0f;
	/// <summary>
	/// Fraction cut from the shooting loop's computed end, so the close cue starts a little before
	/// the loop would finish; a 10 s clip gives 480000 samples, minus 14400, so the cue is
	/// scheduled at 465600.
	/// </summary>
	private float error = 0.03f;
	
	// Use this for initialization
	void Start () 
	{
		soundManager = (GameManager.levelManager as GameLevel).soundManager;
		
		if(m_loadOnStart == true)
			StartCoroutine(LoadAudio());
	}
	
	// Plays shooting track
	public void PlayShooting()
	{
		if(m_state == BGState_L1.Shooting)
			return;
		
		StartCoroutine(HandlePlayShooting());
	}

	IEnumerator HandlePlayShooting()
	{
		if(m_audioLoaded == false)
			yield return StartCoroutine(LoadAudio());
		
		// From non-shooting the shooting loop is mixed straight in with no opening cue. A
		// cross-fade back that is still cueing is stopped first, and loop is set again because
		// CrossFadeInNonShooting may have cleared it.
		if(m_state == BGState_L1.NonShooting)
		{
			if(m_playState == BGPlayState.Cueing)
				StopCoroutine("CrossFadeInNonShooting");
				
			m_ShootingLoop.loop = true;
			soundManager.BG_MixInTrack(m_ShootingLoop);
				
			m_state = BGState_L1.Shooting;
			m_playState = BGPlayState.Playing;
			
			yield break;
		}
		
		// Reached from None, where the full opening-cue sequence plays.
		StartCoroutine("StartShootingSequence");
	}

	public void PlayNonShooting()
	{
		if(m_state == BGState_L1.NonShooting)
			return;
		
		StartCoroutine(HandlePlayNonShooting());
	}

	IEnumerator HandlePlayNonShooting()
	{
		if(m_audioLoaded == false)
			yield return StartCoroutine(LoadAudio());
		
		// The first request with nothing playing mixes the non-shooting loop in directly, without
		// cues.
		if(m_state == BGState_L1.None)
		{
			soundManager.BG_MixInTrack(m_NonShootingLoop);
			m_state = BGState_L1.NonShooting;
			m_playState = BGPlayState.Playing;
			
			yield break;
		}
		
		// If the opening cue is still running it is stopped, so it cannot later replace the track
		// with the shooting loop after the switch.
		if(m_state == BGState_L1.Shooting)
		{
			if(m_playState == BGPlayState.Cueing)
				StopCoroutine("StartShootingSequence");
				
			StartCoroutine("CrossFadeInNonShooting");
		}
	}

	IEnumerator StartShootingSequence()
	{
		// State is set before the wait, so a repeat PlayShooting during the cue returns early and
		// PlayNonShooting sees Cueing.
		m_state = BGState_L1.Shooting;
		m_playState = BGPlayState.Cueing;
		
		soundManager.BG_ReplaceTrack(m_ShootingCueOpen);
		
		yield return new WaitForSeconds(m_ShootingCueOpen.clip.length);

		soundManager.BG_ReplaceTrack(m_ShootingLoop);
		
		m_playState = BGPlayState.Playing;
	}

	IEnumerator CrossFadeInNonShooting()
	{
		Debug.Log("Cross in non fading");
		m_state = BGState_L1.NonShooting;
		m_playState = BGPlayState.Cueing;
		
		// If the shooting loop never started, for example when the opening cue was interrupted,
		// the close cue is skipped and non-shooting is mixed in at once.
		if(m_ShootingLoop.isPlaying)
		{
			Debug.Log("Shooting loop playing");
			m_ShootingLoop.loop = false;	// Stops when the current loop finished playing. Not when the clip ends
			
			// timeSamples is the play position in samples, and the clip's end is worked out at the
			// fixed 48000 rate; at 240000 of a 10 s clip the wait is (465600 - 240000) / 48000 =
			// 4.7 s.
			float currentSamples = m_ShootingLoop.timeSamples;
			float endSamples = m_ShootingLoop.clip.length * sampleRate;
			
			Debug.Log("Original endSamples : " + endSamples);
			
			endSamples -= endSamples * error;
			
			float waitForSeconds = (endSamples - currentSamples) / sampleRate;
			
			yield return new WaitForSeconds(waitForSeconds);
			
			Debug.Log("Shooting loop end");
			soundManager.BG_ReplaceTrack(m_ShootingCueClose);
			
			Debug.Log("Shooting end");
			// Waits for the close cue minus the manager's mix time, so the non-shooting mix
			// overlaps the cue's tail.
			yield return new WaitForSeconds(m_ShootingCueClose.clip.length - soundManager.m_mixTime);
			
			Debug.Log("Shooting end done");
		}
		
		Debug.Log("Mixing non shooting");
		soundManager.BG_MixInTrack(m_NonShootingLoop);
		
		m_playState = BGPlayState.Playing;
	}

	IEnumerator LoadAudio()
	{
		string currentLevelDataBundleName = GameManager.gameManager.CurrentLevel.BGAssetBundleName;
		// The level's bundle name is appended to LoadingProgress.m_savePath, and the app version
		// serves as the cache version for LoadFromCacheOrDownload.
		WWW assetBundleWWW = WWW.LoadFromCacheOrDownload(LoadingProgress.m_savePath + currentLevelDataBundleName,GameManager.gameManager.m_appVersion);
		// Wait for Download Call from All http stuff!
		yield return assetBundleWWW;
		AssetBundle soundBundle = assetBundleWWW.assetBundle;
		assetBundleWWW.Dispose();
		assetBundleWWW = null;

		AudioClip ShootingCueOpen = (AudioClip) soundBundle.Load(ShootingCueOpenName);
		AudioClip ShootingLoop = (AudioClip) soundBundle.Load(ShootingLoopName);
		AudioClip ShootingCueClose = (AudioClip) soundBundle.Load(ShootingCueCloseName);
		AudioClip NonShootingLoop = (AudioClip) soundBundle.Load(NonShootingLoopName);
		
		// Unload(false) releases the bundle but leaves the clips already loaded from it in memory.
		soundBundle.Unload(false);


		TELSALIA.Utilities.NullAssert(ShootingCueOpen, "BGM Load : Shooting Cue Open not loaded!");
		TELSALIA.Utilities.NullAssert(ShootingLoop, "BGM Load : Shooting Loop not loaded!");
		TELSALIA.Utilities.NullAssert(ShootingCueClose, "BGM Load : Shooting Cue Close not loaded!");
		TELSALIA.Utilities.NullAssert(NonShootingLoop, "BGM Load : NonShooting Loop not loaded!");

		// The sources get their clips only here; every handler yields on LoadAudio before using
		// them.
		m_ShootingCueOpen.clip = ShootingCueOpen;
		m_ShootingLoop.clip = ShootingLoop;
		m_ShootingCueClose.clip = ShootingCueClose;
		m_NonShootingLoop.clip = NonShootingLoop;

		m_audioLoaded = true;
		yield return 1;
	}
	
	void UnloadAudio()
	{
		m_ShootingCueOpen = null;
		m_ShootingLoop = null;
		m_ShootingCueClose = null;
		m_NonShootingLoop = null;
		
		// Empties the cache that LoadFromCacheOrDownload reads, so the next load fetches the
		// bundle again.
		Caching.CleanCache();

		m_audioLoaded = false;
	}
}
