/*
 * Serializable per-level record pairing a sequence id and SequenceData with a string-keyed
 * dictionary of arbitrary saved values. AddData stores Vector3 values as Vector, and
 * DeSerializeDatas turns stored Vector entries back into Vector3 after loading, so it should run
 * before GetData is used on loaded data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TELSALIA;

[System.Serializable] 

public class LevelData : ISerializable 
{	
	public int 		  m_SequenceId;
	public SequenceData m_seqData;
	
	//This is the list that contains all the data to be saved for each sequence
	private SerializableDictionary<string,object> _saveLevelDataList;

	public LevelData()
	{
		m_seqData = new SequenceData();
		_saveLevelDataList = new SerializableDictionary<string, object>();
	}
	
	public LevelData (SerializationInfo info, StreamingContext ctxt)		
	{
		m_SequenceId = (int)info.GetValue("m_SequenceId", typeof (int));
		m_seqData = (SequenceData) info.GetValue("m_seqData", typeof(SequenceData));
		_saveLevelDataList = (SerializableDictionary<string, object>) info.GetValue("_saveLevelDataList", typeof(SerializableDictionary<string,object>));
	}
	
	
	public void GetObjectData (SerializationInfo info, StreamingContext ctxt)		
	{
		info.AddValue ("m_SequenceId", m_SequenceId);
		info.AddValue ("m_seqData", m_seqData, typeof(SequenceData));
		info.AddValue ("_saveLevelDataList", _saveLevelDataList, typeof(SerializableDictionary<string,object>));
	}
	
	Vector3 ConvertInVec3(Vector vec)
	{
		Vector3 temp = new Vector3(vec.X, vec.Y,vec.Z);
		return temp;
	}
	Vector ConvertinVec(Vector3 vec)
	{
		Vector temp = new Vector(vec.x,vec.y,vec.z);
		return temp;		
	}
	public bool AddData( string key, object data )
	{
		// Only an exact Vector3 is converted; null and every other type are stored as given.
		// Either branch overwrites an existing key and returns true.
		if(data != null && data.GetType() == typeof(Vector3))
		{
			Debug.Log("Adding data : " + key);
			_saveLevelDataList[key] = ConvertinVec((Vector3)data);
			return true;
		}
		Debug.Log("Adding : " + key + " - " + data);
		_saveLevelDataList[key] = data;
		return true;
	}
	
	public object GetData( string key )
	{
		// Returns null both for a missing key and for a key stored with a null value.
		if (_saveLevelDataList.ContainsKey(key))
		{
			return _saveLevelDataList[key];
		}
		return null;
	}
	
	public void DeSerializeDatas()
	{
		// Keys are copied first so entries can be replaced while looping.
		List<string> keys = new List<string>(_saveLevelDataList.Keys);
		foreach (string key in keys)
		{
			object dataRef = GetData(key);
			if(dataRef != null && GetData(key).GetType() == typeof(Vector))
			{
				_saveLevelDataList[key] = ConvertInVec3((Vector)GetData(key));
			}
			
		}
		keys.Clear();
	}
	
	public int Count()
	{
		return _saveLevelDataList.Count;
	}
	
	public int FindSeqId()
	{
		return 0;
	}
}
