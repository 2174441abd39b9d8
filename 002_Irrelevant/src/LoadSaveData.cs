/*
 * Component that holds a save-data field and a SaveManager field; its Start does nothing with
 * them.
 */
using UnityEngine;

public class LoadSaveData : MonoBehaviour {

	GSFinalSaveData m_gsSaveData;
	
	SaveManager m_saveManager;
	
	void Start () 
	{
	}
}
