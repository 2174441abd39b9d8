using UnityEngine;
using System.Collections;

/// <summary>
/// Loading screen that optionally downloads a level asset bundle before loading the scene
/// asynchronously.
/// </summary>
public class LoadingProgress : LevelManager
{
	/// <summary>
	/// 	The loading bar transform
	/// </summary>
	public Transform LoadingBarObj;	
	/// <summary>
	/// 	Save path: Used to download asset bundles
	/// </summary>
	public static string m_savePath;
	private Level _level;
	/// <summary>
	/// 	Message shown when the level could not be loaded
	/// </summary>
	public GameObject msgErrorLoading;
	/// <summary>
	/// 	Options shown when the level could not be loaded
	/// </summary>
	public GameObject msgEndOptions;
	/// <summary>
	/// Default level name, replaced by StartLevel or LoadLevel.
	/// </summary>
	private string _loadLevelName  = "Shooting_v9";
	public float m_waitBeforeLoad = 3.0f;
	public float _rotateSpeed = 3.0f;

	public override void Awake()
	{
		base.Awake();
		msgErrorLoading.active = false;
		msgEndOptions.SetActiveRecursively(false);
		// Fades from the previous scene are cancelled so they do not cover this screen.
		GameManager.fadeManager.CancelAllFades();
	}
	
	/// <summary>
	/// 	Loads the level from the given level name.
	/// </summary>
	/// <param name='a_levelName'>
	/// 	A_level name.
	/// </param>
	public void LoadLevel(string a_levelName)
	{
		Debug.Log("Load Level");
		_loadLevelName = a_levelName;
		
		StartCoroutine(PauseBeforeLoading(m_waitBeforeLoad));
	}
	/// <summary>
	/// 	Starts the level when called from the <see cref="LevelManager"/>.
	/// </summary>
	/// <param name='a_startData'>
	/// 	A_start data.
	/// </param>
	public override void StartLevel(LevelData a_startData)
	{
		base.StartLevel(a_startData);
		// Cleans the cache before each download, so LoadFromCacheOrDownload always downloads
		// again.
		Caching.CleanCache();
		//Create the save path
		m_savePath = "file://" + Application.persistentDataPath + "/";
		//Find level name
		_loadLevelName = (string)a_startData.GetData("lvlName");
		
		Debug.Log("Load Level :" + _loadLevelName);
		_level = GameManager.gameManager.FindLevelByName(_loadLevelName);
		// FindLevelByName returning null would throw here.
		Debug.Log("Level found : " + _level.levelName);
		if(_level.requiresLoading)
		{
			string assetBundleName = m_savePath + _level.sceneAssetBundleName;
			Debug.Log("Asset bundle name : " + assetBundleName);
			StartCoroutine(DownloadFile(assetBundleName));
		}
		else
		{
			StartCoroutine(PauseBeforeLoading(m_waitBeforeLoad));
		}
	}
	
	private IEnumerator PauseBeforeLoading(float time )
	{
		yield return new WaitForSeconds(time);
		StartCoroutine(LoadLevelProgress());
	}
	
	private IEnumerator LoadLevelProgress()
	{
		GameManager.fadeManager.CancelAllFades();
		AsyncOperation async = Application.LoadLevelAsync(_loadLevelName);
		yield return async;
	}
	
	/// <summary>
	/// 	Downloads the file from the given location (url).
	/// </summary>
	/// <returns>
	/// IEnumerator.
	/// </returns>
	/// <param name='a_url'>
	/// 	A_url.
	/// </param>
	private IEnumerator DownloadFile(string a_url)
	{
		// Version 1 is fixed, so the cache key depends only on the URL.
		WWW m_download = WWW.LoadFromCacheOrDownload(a_url,1);
		//wait until loading is done
		yield return m_download;
		// Check for any download errors
		if(m_download.error == null)
		{
			// The bundle is kept on the level so the scene can load from it.
			_level.assetBundle = m_download.assetBundle;
			m_download.Dispose();	
			// Memory is freed before the level scene is loaded.
			yield return Resources.UnloadUnusedAssets();
			System.GC.Collect();
			StartCoroutine(PauseBeforeLoading(m_waitBeforeLoad));
		}
		else
		{
			Debug.Log("Error loading file : " + m_download.error);
			m_download.Dispose();
			// On failure the load never continues; only the error and options are shown.
			msgErrorLoading.active = true;
			msgEndOptions.SetActiveRecursively(true);
		}
	}
	/// <summary>
	/// 	Update this instance.
	/// </summary>
	public override void Update()
	{
		//Rotate the loading bar
		LoadingBarObj.Rotate(-Vector3.forward * _rotateSpeed);
	}
	/// <inheritdoc/>
	public override void Pause(){}
	/// <inheritdoc/>
	public override void Resume(){}
	/// <inheritdoc/>
	public override bool CanPause()
	{
		// The loading screen cannot be paused.
		return false;
	}
	private void OnConfirmation(bool confirmed)
	{
		if(confirmed)
		{
			Application.Quit();
		}
	}
}
