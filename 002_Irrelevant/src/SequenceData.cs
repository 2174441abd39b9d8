using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization; 

[Serializable()]
public class SequenceData : ISerializable  
{
	private TELSALIA.SerializableDictionary<string,object> _saveSeqDataList;	// TELSALIA is the namespace for serializable dictionary etc.
	
	// Public methods
	public SequenceData()
	{
		_saveSeqDataList = new TELSALIA.SerializableDictionary<string, object>();
	}
	
	// For serialization
	public SequenceData(SerializationInfo info, StreamingContext ctxt)
	{
		_saveSeqDataList = (TELSALIA.SerializableDictionary<string, object>) info.GetValue("_saveSeqDataList",typeof(TELSALIA.SerializableDictionary<string,object>));
	}
	
	public void GetObjectData(SerializationInfo info,StreamingContext ctxt)
	{
		info.AddValue("_saveSeqDataList",_saveSeqDataList,typeof(TELSALIA.SerializableDictionary<string,object>));	// Explicit set typeof because we want to cast object on deserialization
	}
	
	Vector3 ConvertInVec3(Vector vec)	// Converts in Vector to Vector3
	{
		Vector3 tgt = new Vector3(vec.X,vec.Y,vec.Z);
		return tgt;
	}
	
	Vector ConvertinVec(Vector3 vec) // Converts  Vector to in Vector
	{
		Vector tgt = new Vector(vec.x,vec.y,vec.z);
		return tgt;
	}
	
	// Always returns true
	public bool AddData(string key, object data)
	{
		// Conversion
		// UnityEngine.Vector3
		if(data != null && data.GetType() == typeof(UnityEngine.Vector3)) // Vector3 Converstio needed
		{
			Debug.Log("Adding some vector data");
			_saveSeqDataList[key] = ConvertinVec((Vector3) data);
			
			return true;
		}
				
		// Default case
		_saveSeqDataList[key] = data;
		
		return true;
	}
	
	public object GetData(string key)
	{
		if(_saveSeqDataList.ContainsKey(key))
		{
			return _saveSeqDataList[key];
		}
		
		return null;
	}
	
	// Call this after load from save
	public void DeSerializeData()
	{
		List<string> keyList = new List<string>(_saveSeqDataList.Keys);
		
		foreach(string s in keyList)
		{
			if(GetData(s) != null && GetData(s).GetType() == typeof(Vector))   // To Vector3
			{
				_saveSeqDataList[s] = ConvertInVec3((Vector) GetData(s));
			}
		}
		
		keyList.Clear();
	}

	// Gets data list count
	public int Count()
	{
		return _saveSeqDataList.Count;
	}
}
