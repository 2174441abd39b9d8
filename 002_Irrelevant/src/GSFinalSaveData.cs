/*
 * Top-level saved record holding the unlocked level, music and sound volumes, a downloaded flag,
 * an app version and an optional SaveData, written and read through ISerializable. Both
 * constructors fill every field: the default one through Clear, the serialization one from the
 * stored keys.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable] 

public class GSFinalSaveData : ISerializable {
	private SaveData m_saveData;
	
	private int m_unlockedLevel;
	private float m_bgVolume;
	private float m_sfxVolume;
	
	/// <summary>
	/// True only when a SaveData has been assigned or deserialized; Clear leaves it false.
	/// </summary>
	public bool isGameSavePresent {get{return ( m_saveData != null );}}

	
	private bool m_isDataDownloaded;
	
	private int m_appVersion;
	
	public float bgVolume
	{
		get{
			return m_bgVolume;
			}
	}
	
	public float sfxVolume
	{
		get{
			return m_sfxVolume;
			}
	}
	
	public bool isDataDownloaded
	{
		get
		{
			return m_isDataDownloaded;
		}
		
		set
		{
			m_isDataDownloaded = value;
		}
	}
	
	public SaveData saveData
	{
		get{
			return m_saveData;
			}
		set{
			m_saveData = value;
		}
	}
	
	public int unlockedLevel{
		get{
			return m_unlockedLevel;
		}
		set{
			m_unlockedLevel = value;
		}
	}
	
	public int savedAppVersion{
		get{
			return m_appVersion;
		}
		set{
			m_appVersion = value;
		}
	}

	public GSFinalSaveData()
	{
		Clear();
	}
	
	public GSFinalSaveData (SerializationInfo info, StreamingContext ctxt)
	{
		// Each key must match the name written in GetObjectData, because GetValue throws for a key
		// that is not in the stored data.
		m_unlockedLevel = (int)info.GetValue("m_unlockedLevel", typeof(int));
		m_bgVolume = (float)info.GetValue("m_bgVolume", typeof(float));
		m_sfxVolume = (float)info.GetValue("m_sfxVolume", typeof(float));
		m_isDataDownloaded = (bool)info.GetValue("m_isDataDownloaded", typeof(bool));
		m_saveData = (SaveData)info.GetValue("m_saveData", typeof(SaveData));
		m_appVersion = (int)info.GetValue("m_appVersion", typeof(int));
	}
	
	public bool SaveVolume ()
	{
		// Copies the current static volumes from HypeSoundManager; the result is always true.
		m_bgVolume = HypeSoundManager.BG_VOLUME;
		m_sfxVolume = HypeSoundManager.SFX_VOLUME;
		return true;
	}
	
	public void GetObjectData (SerializationInfo info, StreamingContext ctxt)
	{
		info.AddValue("m_unlockedLevel", m_unlockedLevel);
		info.AddValue("m_saveData", m_saveData);
		info.AddValue("m_bgVolume", m_bgVolume);
		info.AddValue("m_sfxVolume", m_sfxVolume);
		info.AddValue("m_isDataDownloaded", m_isDataDownloaded);
		info.AddValue("m_appVersion", m_appVersion);
	}

	private void Clear ()
	{
		// Defaults are no save data, not downloaded, app version -1, unlocked level 1, and volumes
		// taken from HypeSoundManager at construction time.
		m_saveData = null;
		m_isDataDownloaded = false;
		m_bgVolume = HypeSoundManager.BG_VOLUME;
		m_sfxVolume = HypeSoundManager.SFX_VOLUME;
		m_appVersion = -1;
		m_unlockedLevel = 1;
	}
}
