/*
 * Serializable save slot for one level: its name, id and LevelData, stored under the same keys the
 * deserialization constructor reads.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]

public class SaveData : ISerializable 
{
	public LevelData m_levelData;
	public string	 m_levelName;
	public int		 m_levelId;
	
	public SaveData()
	{
		// Defaults are an empty name, id -1 and a fresh, empty LevelData.
		m_levelName = string.Empty;
		m_levelId = -1;
		m_levelData = new LevelData();
	}
	
	public SaveData (SerializationInfo info, StreamingContext ctxt)		
	{
		m_levelName = (string)info.GetValue("m_levelName", typeof (string));
		m_levelId = (int)info.GetValue ("m_levelId", typeof (int));
		m_levelData = (LevelData) info.GetValue("m_levelData", typeof(LevelData));
	}

	public void GetObjectData (SerializationInfo info, StreamingContext ctxt)		
	{
		info.AddValue ("m_levelName", m_levelName);
		info.AddValue ("m_levelId", m_levelId);
		info.AddValue ("m_levelData", m_levelData, typeof(LevelData));
	}
}
