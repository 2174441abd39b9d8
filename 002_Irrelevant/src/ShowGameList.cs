/*
 * Declares fields for a save-game list display: transforms, header positions, screen size, save
 * data and level references. There are no methods, so the private fields are never read or set.
 */
using UnityEngine;

public class ShowGameList : MonoBehaviour {
	
	public Transform m_idGameObject;
	public Transform m_dataPrefab;
	public Transform m_gameListGameObject;
	public Transform m_timeGameObject;
	public Vector3[] m_headerPos;
	
	private Vector3[] m_dataPos;
	
	float m_screenWidth;
	float m_screenHeight;
	
	GSFinalSaveData m_gsSaveData;
	
	SaveManager m_saveManager;
	
	bool m_isDisplay;
	
	SaveData _saveData;
	int m_count;
	
	string m_loadLevelName;
	LevelData m_loadLevelData;
	GameManager m_gameManager;
	
	
	float x=0.1f;
	float y=0.9f;
}
