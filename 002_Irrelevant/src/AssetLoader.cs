/*
 * Checks the saved app version against the running one, then either moves straight to the next
 * level when the asset files exist or downloads them first. StartLevel launches InitializeSystem,
 * which hands DownloadResult to the download as its callback, and Update mirrors download progress
 * onto the number, bar and file status while it runs. A version change forces a download and
 * deletes existing files first. A failed download leaves the player on the error messages and end
 * options.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetLoader : MenuLevel 
{
    public wwwAssets _wwwAsset;
    public Numbers number;
    public ProgressBar progressBar;
    public DownloadStatus downloadStatus;
    public GameObject msgLoadFile;
    public GameObject msgDownloading;
    public GameObject msgDownloadError;
    public GameObject msgFileStatus;
    public GameObject msgErrorNetwork;
    public GameObject msgErrorDisk;
    public GameObject msgEndOptions;
    public GameObject progressBarObject;

    private AssetBundle _assetBundle;
    private List<string> _assetBundleList;
    private SaveManager m_saveManager;

    private bool _isLoading;
    private int _length;
    private float waitVal;
    private bool filesLoaded;
    private bool hasError;

    //for wait loading screen
    public Camera m_camera;
	private bool exiting;
    public float initialDelay = 6.0f;

    /// <summary>
    /// Level loaded once assets are ready, both when the files already exist and after a successful
    /// download.
    /// </summary>
    public string m_nextLevel = "MainMenu_v7_Full_res";

    public override void Awake() 
    {
        base.Awake();

        waitVal = 0;

        GameManager.fadeManager.StartFade(FadeType.FadeOut, null, false);
        _length = GameManager.gameManager.m_gameLevels.Length;
        number.Enable(false);
        progressBar.currentProgress = 0;
        msgDownloading.SetActiveRecursively(false);
        msgDownloadError.active = false;
        msgErrorNetwork.active = false;
        msgErrorDisk.active = false;
        msgEndOptions.SetActiveRecursively(false);
        msgFileStatus.active = false;
    }
    
    public override void StartLevel(LevelData a_startData)
    {
        //initialize save files
        m_saveManager = GameManager.saveManager;
        StartCoroutine(InitializeSystem());
    }

    IEnumerator InitializeSystem()
    {
        msgLoadFile.active = true;

        //initialize save
        m_saveManager.initializeSystem(false);

        bool forceDownload = false;

        // Any mismatch forces a fresh download below. The new version is saved at once, so the
        // next start compares equal unless the version changes again.
        if (m_saveManager.saveAppVersion != GameManager.gameManager.m_appVersion)
        {
            if (GameManager.gameManager.m_forceGameSaveOverwrite)
            {
                m_saveManager.initializeSystem(true);//call this to gurantee save defaults
            }

            m_saveManager.SaveAppVersion(GameManager.gameManager.m_appVersion);

            forceDownload = true;
        }

        _wwwAsset.Initialize();

        //check assetbundle is valid
        filesLoaded = _wwwAsset.DoFilesExist() && !forceDownload;

        // filesLoaded is false whenever forceDownload is set, even if the files exist.
        if(filesLoaded)
        {
            _wwwAsset.UnLoadAssets();

            GameManager.gameManager.MoveToLevel(m_nextLevel, null);
        }
        else
        {
            //start the download
            msgDownloading.SetActiveRecursively(true);
            msgLoadFile.active = false;
            number.Enable(true);
			
            // Existing files are deleted only when the version changed, not when they were merely
            // found missing.
            if(forceDownload)
            {
                _wwwAsset.DeleteFiles();
            }

            _wwwAsset.InitializeDownload(new assetOperationResult(DownloadResult));
        }

        // Everything above runs in the coroutine's first step; this yield only ends it.
        yield return 1;
    }

    //result of the download
    private void DownloadResult(bool a_result)
    {
        //setup error message
        hasError = !a_result;

        // The downloading message is hidden on both outcomes before one of the branches runs.
        msgDownloading.SetActiveRecursively(false);

        if (a_result)
        {
            _wwwAsset.UnLoadAssets();

            GameManager.gameManager.MoveToLevel(m_nextLevel, null);
        }
        else
        {
            msgDownloadError.active = true;

            // Any error type other than Network is shown as a disk error.
            if(_wwwAsset.errorType == DownloadErrorType.Network)
            {
                msgErrorNetwork.active = true;
            }
            else
            {
                msgErrorDisk.active = true;
            }

            msgEndOptions.SetActiveRecursively(true);
        }
    }

    public override void Update() 
    {
        if (_wwwAsset.isDownloading)
        {
            // Progress is treated as a 0 to 100 value. The number shows it raw and the bar gets it
            // divided by 100, so 45 becomes 0.45.
            number.number = _wwwAsset.Progress;
            progressBar.currentProgress = _wwwAsset.Progress/100.0f;
            downloadStatus.fileStatus = _wwwAsset.CurrentFileNum;
        }
    }
    
    public override void Pause() 
    {

    }

    public override void Resume() 
    {

    }

    void OnFadeComplete(FadeType a_type)
    {
       
    }

    void OnConfirmation(bool confirmation)
    {
        // Only a true confirmation quits, while false leaves the error screen as it is.
        if (confirmation)
        {
            Application.Quit();
        }
    }
}
