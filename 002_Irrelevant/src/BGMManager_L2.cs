/*
 * Plays a level's background music as either a driving loop or a chasing loop through the scene's
 * HypeSoundManager, loading both clips from the level's asset bundle on first use. There are no
 * cue clips: each switch mixes the new loop in directly. PlayDriving acts only from None.
 * PlayChasing acts from None or Driving. No path in this class moves the state from Chasing back
 * to Driving.
 */
using UnityEngine;
using System.Collections;

public class BGMManager_L2 : MonoBehaviour 
{
	// Local
	private BGState_L2 m_state = BGState_L2.None;
	private BGPlayState m_playState;
	
	public string DrivingLoopPath;
	public string ChasingLoopPath;
	
	public string DrivingLoopName;
	public string ChasingLoopName;
	
	public AudioSource m_DrivingLoop;
	public AudioSource m_ChasingLoop;
	
	private HypeSoundManager soundManager;
	// External
	bool m_audioLoaded;
	public bool m_loadOnStart = false;
	
	
	// Private
	private float sampleRate = 48000.0f;
	private float error = 0.03f;
	
	// Use this for initialization
	void Start () 
	{
		soundManager = (GameManager.levelManager as GameLevel).soundManager;
		
		// The Path fields are overwritten with the bundle names at start; LoadAudio reads only the
		// Name fields.
		DrivingLoopPath = DrivingLoopName;
		ChasingLoopPath = ChasingLoopName;
		
		if(m_loadOnStart == true)
			StartCoroutine(LoadAudio());
	}
	
	public void PlayDriving()
	{
		if(m_state == BGState_L2.Driving)
			return;
		
		StartCoroutine(HandlePlayDriving());
	}

	IEnumerator HandlePlayDriving()
	{
		if(m_audioLoaded == false)
			yield return StartCoroutine(LoadAudio());
		
		if(m_state == BGState_L2.None)
		{
			soundManager.BG_MixInTrack(m_DrivingLoop);
				
			m_state = BGState_L2.Driving;
			m_playState = BGPlayState.Playing;
			
			yield return 1;
		}
	}

	public void PlayChasing()
	{
		if(m_state == BGState_L2.Chasing)
			return;
		
		StartCoroutine(HandlePlayChasing());
	}

	IEnumerator HandlePlayChasing()
	{
		if(m_audioLoaded == false)
			yield return StartCoroutine(LoadAudio());
		
		// After this block sets Chasing, the Driving check below is false, so one call mixes the
		// chasing loop in at most once.
		if(m_state == BGState_L2.None)
		{
			soundManager.BG_MixInTrack(m_ChasingLoop);
			m_state = BGState_L2.Chasing;
			m_playState = BGPlayState.Playing;
			
			yield return 1;
		}
	
		// Driving to chasing is a plain mix-in with no cue and no wait.
		if(m_state == BGState_L2.Driving)
		{
				
			m_state = BGState_L2.Chasing;
			m_playState = BGPlayState.Playing;
			
			soundManager.BG_MixInTrack(m_ChasingLoop);
			
			yield return 1;
		}
	}

	IEnumerator LoadAudio()
	{
		string currentLevelDataBundleName = GameManager.gameManager.CurrentLevel.BGAssetBundleName;
		WWW assetBundleWWW = WWW.LoadFromCacheOrDownload(LoadingProgress.m_savePath + currentLevelDataBundleName,GameManager.gameManager.m_appVersion);
		// Wait for Download Call from All http stuff!
		yield return assetBundleWWW;
		AssetBundle soundBundle = assetBundleWWW.assetBundle;
		assetBundleWWW.Dispose();
		assetBundleWWW = null;

		
		AudioClip DrivingLoop = (AudioClip) soundBundle.Load(DrivingLoopName);
		AudioClip ChasingLoop = (AudioClip) soundBundle.Load(ChasingLoopName);
		
		soundBundle.Unload(false);


		TELSALIA.Utilities.NullAssert(DrivingLoop, "BGM Load : Driving Loop not loaded!");
		TELSALIA.Utilities.NullAssert(ChasingLoop, "BGM Load : Chasing Loop not loaded!");
		
		m_DrivingLoop.clip = DrivingLoop;
		m_ChasingLoop.clip = ChasingLoop;

		
		m_audioLoaded = true;
		yield return 1;
	}
	
	/// <summary>
	/// Only the clips are cleared; the AudioSources stay, so a later play request reloads into the
	/// same sources.
	/// </summary>
	void UnloadAudio()
	{
		m_DrivingLoop.clip = null;
		m_ChasingLoop.clip = null;
		
		Caching.CleanCache();

		m_audioLoaded = false;
	}
}
