/*
 * Serializable class with an empty constructor and no fields.
 */
using UnityEngine;
[System.Serializable] 

public class SaveSettingData {	
	public SaveSettingData()
	{
	}
}
