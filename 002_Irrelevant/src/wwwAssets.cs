/*
 * Builds a list of asset bundle file names from the game's levels, downloads them one after
 * another with WWW, writes each one to the app's persistent data folder, and can later load a
 * bundle back from that folder or from the server. Initialize must run before DoFilesExist,
 * DeleteFiles or InitializeDownload, because they all walk the static list and the count it sets.
 * InitializeDownload starts StartChainedDownload as a coroutine, while checkForNetworkError
 * watches the current WWW beside it and Update turns that WWW's progress into a percentage. The
 * fields m_download and m_assetBundle hold only the current transfer, so each step reads them
 * before the next transfer replaces them. The result reaches the caller through the stored
 * callback, where true means no error was recorded.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Records where a chained download stopped: Network for a WWW error, Disk when writing the file
/// failed, and None until either happens.
/// </summary>
public enum DownloadErrorType
{
	None,
	Network,
	Disk
}

public class wwwAssets : MonoBehaviour
{
	// Path to the assets //
	public string m_wwwUrl = "https://builds.example/1.1/"; //Actual S3 URL

    private string m_url; //Actual S3 Url to load
	private AssetBundle m_assetBundle;
    private WWW m_download;
	private string m_savePath; //Android Device File Path
	
	private string m_fileName;
	private bool m_isSaved;
	private UnityEngine.Object m_obj;
    private int m_progress;
    private bool m_isDone;
    private bool _isLoading;
    private bool m_isServerLoadRequest;

    /// <summary>
    /// This list is static and so shared by every instance, like index and initialized. Initialize
    /// or AddAssetBundleList fills it.
    /// </summary>
    private static List <string> _assetBundleList = null;
    private int _length;
    /// <summary>
    /// Static position in the chained download. CurrentFileNum reports it plus one, so it reads 2
    /// while the second file downloads.
    /// </summary>
    private static int index;
    private static bool initialized = false;

    /// <summary>
    /// True while a chained download runs. Update and checkForNetworkError only act while it is
    /// set.
    /// </summary>
    public bool isDownloading = false;
    public bool errorEncountered = false;
    public string errorString = null;
    public DownloadErrorType errorType = DownloadErrorType.None;

    private assetOperationResult m_currentOperationCallback;
	
	// Use this for initialization

	void Awake () 
	{
		// The trailing slash lets a bare file name be appended directly to build every save and
		// lookup path.
		m_savePath = Application.persistentDataPath +"/"; //Android Device File Path
		
		m_isSaved = false;
        isDownloading = false;
	}

    public void Initialize()
    {
        // Because initialized is static, the list is built once per run and later calls keep the
        // first result.
        if ( initialized )
        {
            _length = _assetBundleList.Count;
            return;
        }

        int length = GameManager.gameManager.m_gameLevels.Length;

        _assetBundleList = new List<string> ();

        // Each level that requires loading adds three names, its scene, CP and BG bundles, in that
        // order. For example, two such levels give six files.
        for ( int i = 0; i < length; i++ )
        {
            _isLoading = GameManager.gameManager.m_gameLevels[i].requiresLoading;
            if ( _isLoading )
            {
                string _assetName = GameManager.gameManager.m_gameLevels[i].sceneAssetBundleName;
                _assetBundleList.Add (_assetName);

                _assetName = GameManager.gameManager.m_gameLevels[i].CPAssetBundleName;
                _assetBundleList.Add (_assetName);

                _assetName = GameManager.gameManager.m_gameLevels[i].BGAssetBundleName;
                _assetBundleList.Add (_assetName);
            }
        }

        _length = _assetBundleList.Count;

        Debug.Log ("Files to download : "+ _length);

        initialized = true;
    }
	
    public bool DoFilesExist ()
    {
        if ( !initialized )
            return false;

        // An empty list returns false, the same answer as a missing file.
        if ( _length < 1 )
        {
            return false;
        }

        // Stops at the first file that is not on disk.
        for ( int i =0; i < _length; i++ )
        {
            if ( !fileExists (_assetBundleList[i]) )
            {
                return false;
            }
        }

        return true;
    }

    public bool DeleteFiles ()
    {
        if ( !initialized )
            return false;

        if ( _length < 1 )
        {
            return false;
        }

        // Returns true once every name has been tried. A delete that fails does not change the
        // result.
        for ( int i = 0; i < _length; i++ )
        {
            deleteFile (_assetBundleList[i]);
        }

        return true;
    }

    public void InitializeDownload (assetOperationResult operationCallback )
    {
        m_currentOperationCallback = operationCallback;
        errorEncountered = false;
        errorString = null;
        errorType = DownloadErrorType.None;
        // Started by name so that checkForNetworkError can stop it with StopCoroutine and the same
        // string.
        StartCoroutine ("StartChainedDownload");
    }

    IEnumerator StartChainedDownload ()
    {
        isDownloading = true;

        index = 0;

        for ( index =0; index < _length; index++ )
        {
            string fileNameToDownload = _assetBundleList[index];

            // The watcher runs beside the transfer so that a WWW error is acted on as soon as it
            // appears. After each saved file it is stopped by name, then started again for the
            // next file.
            StartCoroutine ("checkForNetworkError");
            yield return StartCoroutine ( DownloadFile (getURLPath(fileNameToDownload) ) );

            // Checked again after the yield in case the error appeared after the watcher's last
            // look.
            if ( m_download.error != null )
            {
                errorEncountered = true;
                errorString = m_download.error;
                errorType = DownloadErrorType.Network; 
                break;
            }

            if (!SaveFile (m_download, fileNameToDownload))
            {
                errorEncountered = true;
                errorType = DownloadErrorType.Disk; 
                break;
            }
            // Frees the WWW and unloads the bundle before the next file, so only one bundle is
            // held at a time. This nulls m_download, which is why the watcher and Update check it
            // for null.
            UnLoadAssets ();

            StopCoroutine ("checkForNetworkError");
		}

        // One more bundle, outside the level list, is fetched after the loop and saved only when
        // it downloaded without error. Its outcome does not touch errorEncountered.
        UnLoadAssets ();
        yield return StartCoroutine ( DownloadFile (getURLPath("CP_Roof.unity3d") ) );

        if ( m_download.error == null )
            SaveFile (m_download, "CP_Roof.unity3d");
        UnLoadAssets ();

        Debug.Log ("Download & Save over with result : "+ errorEncountered);
        Debug.Log ("Error : "+ errorString);

        ReturnFromProcess ();
    }

    void ReturnFromProcess ()
    {
        // Clearing isDownloading also stops Update from reading progress. Success is reported as
        // the inverse of errorEncountered.
        isDownloading = false;
        StopCoroutine ("checkForNetworkError");

        if ( m_currentOperationCallback != null )
        {
            m_currentOperationCallback ( !errorEncountered );
        }
    }

    IEnumerator DownloadFile ( string a_url )
    {
        // Replaces the shared m_download that the watcher, Update and SaveFile all read.
        m_download = new WWW (a_url); // Asset Bundle From The Internet
        yield return m_download;

        if ( m_download.error == null )
        {
            // The bundle is only taken when the transfer succeeded. On an error, m_assetBundle
            // keeps what it held before.
            m_assetBundle = m_download.assetBundle;
        }

        //Don't Save The File Here
    }

    /// <summary>
    /// Polls the current WWW every frame. When an error shows up during a chained download, it
    /// records a Network error, stops StartChainedDownload and reports failure itself.
    /// </summary>
    IEnumerator checkForNetworkError ()
    {
        while ( true )
        {
            if ( m_download != null )
            {
                if ( m_download.error != null && isDownloading )
                {
                    errorEncountered = true;
                    errorString = m_download.error;
                    errorType = DownloadErrorType.Network;
                    StopCoroutine ("StartChainedDownload");
                    ReturnFromProcess ();
                }
            }
            // Waits one frame per pass. The loop only ends when the coroutine is stopped.
            yield return 0;
        }
    }

    bool SaveFile (WWW a_file, string a_fileName)
    {
        // A null WWW or name counts as a failure with its own message. The caller turns any false
        // into a Disk error.
        if ( a_file == null || a_fileName == null )
        {
            errorString = "No file to save!";
            return false;
        }

        string filePath = getFileSavePath(a_fileName);

        Debug.Log ("Saving file "+ a_fileName);
        
        try
        {
            // File.WriteAllBytes replaces any file already at the path.
            File.WriteAllBytes (filePath , m_download.bytes);
        }
        catch ( Exception ex )
        {
            // Any IO failure, such as a full disk or denied access, returns false and keeps its
            // message in errorString.
            errorString = ex.Message;
            return false;
        }

        Debug.Log ("Saved file "+ a_fileName);

        return true;
    }


    public void AddAssetBundleList ()
	{
        // Sets _length to the level count rather than the list size, and adds only the scene
        // bundle of each level that requires loading. This is why StartServerAssetLoadRequest
        // checks both bounds.
        _length = GameManager.gameManager.m_gameLevels.Length;

        _assetBundleList = new List<string> ();

        for ( int i = 0; i < _length; i++ )
		{
			_isLoading = GameManager.gameManager.m_gameLevels[i].requiresLoading;
			if ( _isLoading )
			{
				string _assetName = GameManager.gameManager.m_gameLevels[i].sceneAssetBundleName;
                _assetBundleList.Add (_assetName);
			}
		}
	}

    private void ChainedServerLoadRequest ( string _assetName, bool _isServer )
    {
        m_fileName = _assetName;

        m_url = m_wwwUrl + m_fileName;
        m_isSaved = false;

        m_isServerLoadRequest = _isServer;
        
        StartCoroutine ( StartLoading() );

        Debug.Log ("StartServerLoadRequest :"+ m_url);
    }

    public void StartServerAssetLoadRequest ( int _index )
    {
        // An index past either bound does nothing, which ends a chain of server requests.
        if ( _index < _length && _index < _assetBundleList.Count )
        {
            ChainedServerLoadRequest ( _assetBundleList[_index], true );
            Debug.Log ( " Name : "+ _assetBundleList[_index] );
        }
    }
	
	public void StartDiskAssetLoadRequest ( string _assetName )
	{
		m_fileName = _assetName;

        m_isServerLoadRequest = false;
		
		// Player file path
		string assetPath = GetSavedPath ();
		
		if ( File.Exists(GetSavedPath()) )
		{
			m_url = "file://" + GetSavedPath();
			m_isSaved = true; 
		}
		else
		{
			m_url = m_wwwUrl + m_fileName;
			m_isSaved = false;
		}
        Debug.Log ("URl : "+ m_url);
		StartCoroutine ( StartLoading ());
	}
	
	// Loads the asset in and determines if we save it off
	IEnumerator StartLoading ()
    {
        m_download = new WWW (m_url);
        
        yield return m_download;
		
		m_assetBundle = m_download.assetBundle;
		
		// Saves only a bundle that loaded and did not come from disk, and only when no file is
		// there yet.
		if ( m_assetBundle != null && !m_isSaved )
		{
			// No Save Path Then Save It
			if ( !File.Exists (GetSavedPath()) )
			{
				SaveAssets ();
			}
		}
		else
		{
			Debug.Log("Couldnt load resource");
		}

        Debug.Log("Loaded File Size " + m_download.bytes.Length);

	}
	
    // This is where the saving of all downloaded assetbundles on disk takes place
    // We need to save scene asset bundles, texture asset bundles and roof asset bundles
    void SaveAssets ()
    {
        string _assetPath = GetSavedPath();
        
        // Uses the same path rule as GetSavedPath, so the next StartDiskAssetLoadRequest for this
        // name finds the file.
        File.WriteAllBytes(_assetPath, m_download.bytes );

        m_isSaved = true;
    }
	
	// Where we want to save the assets, this path is going to be what the asset manager is actually going to load

	string GetSavedPath ()
	{
		// Depends on m_fileName, so that field must be set before this is called. getFileSavePath
		// applies the same rule to a name passed in.
		string path = m_savePath + m_fileName;
		return path;
	}

    string getFileSavePath ( string a_fileName )
    {
        return m_savePath + a_fileName;
    }

    string getURLPath ( string a_fileName )
    {
        return m_wwwUrl + a_fileName;
    }

    bool fileExists ( string a_fileName )
    {
        return File.Exists (m_savePath+a_fileName);
    }

    bool deleteFile ( string a_fileName )
    {
        // A missing file counts as deleted and returns true. Only an exception from File.Delete
        // gives false.
        if ( fileExists (a_fileName) )
        {
            try
            {
                File.Delete (m_savePath + a_fileName);
            }
            catch ( Exception )
            {
                return false;
            }
        }

        return true;
    }

	public int Progress
	{
		get { return m_progress; }
	}

    public string CurrentFileName
    {
        get { return m_fileName; }
    }

    public int CurrentFileNum
    {
        get { return index+1; }
    }

    public int NumTotalFiles
    {
        get { return _length; }
    }
    
    public bool IsDone
    {
        get { return m_isDone; }
        set { m_isDone = value; }
    }
	
	public AssetBundle WWWAssetBundle
	{
		get { return m_assetBundle; } 
		set { m_assetBundle = value; }
	}
	
	// Unload all the assets 
    public void UnLoadAssets ()
    {
        // Unload(true) also destroys objects loaded from the bundle. Both fields are nulled so
        // later checks see nothing loaded.
        if ( m_download != null )
        {
            m_download.Dispose ();
            m_download = null;
        }
        if ( m_assetBundle != null )
        {
            m_assetBundle.Unload(true);
            m_assetBundle = null;
        }
    }
	
	// Instantiate the Asset Bundle Main Asset - The Scene Geometry
    public void IntantiateObject ()
    {
        if ( m_assetBundle != null )
        {
            m_obj = m_assetBundle.mainAsset;
        }

        Debug.Log ("Intantiate Object :"+ m_assetBundle);

        if ( m_assetBundle != null )
            UnityEngine.Object.Instantiate (m_assetBundle.mainAsset);
    }

    void UpdateOld ()
    {
        if ( m_download != null && m_download.error == null )
        {
            m_progress = ( int )(m_download.progress * 100);//Turn Into a Percentage
            m_isDone = m_download.isDone;

            // When a server load finishes, this moves index on and asks the same object, through
            // SendMessage, to start the next request. StartServerAssetLoadRequest ignores an index
            // past the list, which ends the chain.
            if ( m_isDone && m_isServerLoadRequest )
            {
                index++;
                
                m_progress = 0;
                UnLoadAssets ();
                
                Debug.Log ("Called Send Message......");
                gameObject.SendMessage ( "StartServerAssetLoadRequest", index );
            }

            Debug.Log (" Progression : "+ m_progress );
        }
    }

    void Update ()
    {
        if ( !isDownloading )
            return;

        // UnLoadAssets nulls m_download between files, so Update skips those frames.
        if ( m_download == null )
            return;

        m_progress = ( int )(m_download.progress * 100 );
    }
}
