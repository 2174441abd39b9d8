/*
 * Keeps one GSFinalSaveData in memory, read lazily from the auto-save file under
 * persistentDataPath, and writes it back through SaveSerializeCache after changes. Most public
 * getters and Save methods call initializeSystem on first use, change one field, and start
 * startSaveToDisk. That coroutine waits while m_isBusy is set and then writes the whole object.
 * StartAutoSaveRequest also sets m_isBusy and writes the same object to the same file. Awake must
 * run before any of these, because it builds the file paths.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class SaveManager : MonoBehaviour {

	/// <summary>
	/// Used only by ClearAll; every other read and write goes to the auto-save path.
	/// </summary>
	private string m_fullPathFileName;
	private bool m_isInitialized;
	
	private string m_fullPathAutoFileName;
	
	/// <summary>
	/// True while a write is pending; StartAutoSaveRequest refuses to start while it is set, and
	/// startSaveToDisk polls frame by frame until it clears.
	/// </summary>
	private bool m_isBusy;
	
	private string _fileName = "Don2SaveFile.txt";
	private string _autofileName = "Don2AutoSaveFile.save";
	
	public bool m_isLoadedRequest;
	
	[HideInInspector] public GSFinalSaveData _gsFinalSaveData;
	
	[HideInInspector] public GSFinalSaveData _gsAutoSavaData;

	private GSFinalSaveData gameSaveData;
	
	public bool isGameSavePresent
	{
		get
		{
			if (m_isInitialized == false)
				initializeSystem();
			return gameSaveData.isGameSavePresent;
		}
	}
	
	public int unlockedLevel
	{
		get
		{
			if (m_isInitialized == false)
				initializeSystem();
			return gameSaveData.unlockedLevel;
		}
	}
	
	public int saveAppVersion
	{
		get { return gameSaveData.savedAppVersion; }
	}

	public bool assetBundleCheckRequired = false;
								
	// On awake stuff
	void Awake () 
	{
		m_fullPathFileName = Application.persistentDataPath + "/" + _fileName;
		m_fullPathAutoFileName = Application.persistentDataPath + "/" + _autofileName;
		Debug.Log("Full Path : " + m_fullPathAutoFileName);
	}public bool testingMode = false;
	
	private void AddAutoSavedData(SaveData _saveData)
	{
	}
	
	// Starts process to save the data
	// Returns true if succeeded
	public bool StartAutoSaveRequest()
	{
		// Returns false with nothing saved when busy. Otherwise it returns true as soon as the
		// coroutine starts, before the write has happened.
		if(m_isBusy == true)
			return false;
		
		m_isLoadedRequest = false;

		StartCoroutine(AutoChainedSaveRequest());

		
		return true;

	}
	
	private IEnumerator AutoChainedSaveRequest()
	{
		m_isBusy = true;
				
		AddAutoSavedData(GameManager.gameManager.getSaveData());

		// Writes the in-memory gameSaveData to the auto-save file and clears m_isBusy after
		// Serialize returns.
		GSAutoSaveData();
		
		yield return 0;
	}
	
	// Responsible to load the data from the gssavedata file
	public GSFinalSaveData StartAutoLoadRequest()
	{
		// Reads the file fresh on each call and returns null if it is missing or unreadable;
		// gameSaveData is not updated.
		GSFinalSaveData p = GSAutoLoadData();
		
		m_isLoadedRequest = true;
		
		return p;
	}
	
	private void GSAutoSaveData()
	{
		try
		{
			if (m_isInitialized == false)
				initializeSystem();
    	SaveSerializeCache.Instance.Serialize(gameSaveData,m_fullPathAutoFileName);
		
			m_isBusy = false;
		}
		catch(Exception e)
		{
			Debug.Log("SaveManager Exception : " + e.Message);
		}
	}
	
	private GSFinalSaveData GSAutoLoadData()
	{
		return SaveSerializeCache.Instance.Deserialize(m_fullPathAutoFileName);
	}
	
	public void Initialize()
	{
		_gsFinalSaveData = new GSFinalSaveData();
		_gsAutoSavaData = new GSFinalSaveData();
	}
	
	public void ClearAll()
	{
        try
        {
        	// Overwrites the other save file with an empty object; Truncate needs an existing
        	// file, and the exception if it is missing is logged inside SaveSerializeCache.
        	SaveSerializeCache.Instance.ClearAll(new GSFinalSaveData(),m_fullPathFileName);

			m_isBusy = false;
		}
        catch (Exception e)
        {
			Debug.Log("SaveManager Clear All Exception : " + e.Message);
        }
	}
			
	#region Patch work
    public void initializeSystem(bool a_forceCreate = false)
    {
        GSFinalSaveData l_returnData = SaveSerializeCache.Instance.ReadFromFile(m_fullPathAutoFileName);
        // A fresh object is made when no readable file exists or a_forceCreate is set.
        // isDataDownloaded starts true unless assetBundleCheckRequired, and the new object is
        // written to disk straight away.
        if (l_returnData == null || a_forceCreate == true)
        {
            l_returnData = new GSFinalSaveData();
            Debug.Log("Save Manager : Created save data object!");
            
				l_returnData.isDataDownloaded = !assetBundleCheckRequired;
            
            gameSaveData = l_returnData;
			
            StartCoroutine(startSaveToDisk());
        }
        else
        {
            Debug.Log("Save Manager : File exists. Loaded data!");
        }
        
        // Assigned in both branches; m_isInitialized stops later calls from reading the file
        // again.
        gameSaveData = l_returnData;
        m_isInitialized = true;
    }
	
	
	
	public bool SaveSettings()
	{
		if (m_isInitialized == false)
			initializeSystem();	
		
		gameSaveData.SaveVolume();
		StartCoroutine(startSaveToDisk());
		return true;
	}

    public bool SaveGameSaveData()
    {
        if (m_isInitialized == false)
            initializeSystem();

        gameSaveData.saveData = GameManager.gameManager.getSaveData();
        Debug.Log("SaveManager : Saving Game Save Data!");
        StartCoroutine(startSaveToDisk());
        return true;
    }
	
	public bool SaveGameSaveDataForced(SaveData a_saveData)
    {
        if (m_isInitialized == false)
            initializeSystem();

        gameSaveData.saveData = a_saveData;
        Debug.Log("SaveManager : Saving Game Save Data!");
        StartCoroutine(startSaveToDisk());
        return true;
    }
    
    public bool SaveUnlockData(int a_unlockedLevel)
    {
        if (m_isInitialized == false)
            initializeSystem();
        
        Debug.Log("SaveManager : Saving Unlocked level : " + a_unlockedLevel + " - over - " + gameSaveData.unlockedLevel);
        // Only raises the level: stored 3, request 5 saves and returns true, while request 2
        // returns false and writes nothing.
        if (a_unlockedLevel > gameSaveData.unlockedLevel)
        {
            gameSaveData.unlockedLevel = a_unlockedLevel;
            StartCoroutine(startSaveToDisk());
            return true;
        }
        else
            return false;
    }
    
    public bool SaveDownloadState(bool a_downloadState)
    {
        if (m_isInitialized == false)
            initializeSystem();
        
        gameSaveData.isDataDownloaded = a_downloadState;
        StartCoroutine(startSaveToDisk());
        return true;
    }
    
    public bool SaveAppVersion(int a_appVersion)
    {
        if (m_isInitialized == false)
            initializeSystem();
        
        gameSaveData.savedAppVersion = a_appVersion;
        StartCoroutine(startSaveToDisk());
        return true;
    }

    public SaveData GetGameSaveData()
    {
        if (m_isInitialized == false)
            initializeSystem();
        return gameSaveData.saveData;
    }

    public bool ResetSaveData()
    {
        if (m_isInitialized == false)
            initializeSystem();
        
        // Only the SaveData part is dropped; the unlocked level, app version and other fields stay
        // and are saved.
        gameSaveData.saveData = null;
        StartCoroutine(startSaveToDisk());
        return true;
    }

    private IEnumerator startSaveToDisk()
    {
        // With testingMode set, nothing is written. Otherwise the check and the set of m_isBusy
        // run in one frame on the main thread, so two waiting coroutines cannot both pass.
        if (testingMode == false)
        {
        	Debug.Log("Save Manager : Trying save file!");

        while (m_isBusy == true)
        {
            yield return 1;
        }       
        
        m_isBusy = true;
        
        Debug.Log("Save Manager : About to write file!");
        // Replaces the whole file with the current object; errors are logged and swallowed by
        // WriteToFile, and m_isBusy is cleared either way.
        SaveSerializeCache.Instance.WriteToFile(gameSaveData, m_fullPathAutoFileName);
        Debug.Log("Save Manager : File written!");
        m_isBusy = false;
    }
    }
	#endregion
}
