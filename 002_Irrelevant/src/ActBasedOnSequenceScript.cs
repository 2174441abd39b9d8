/*
 * Deactivates this object tree at start when the level's current sequence id exceeds
 * deactivateAfter; with deactivateAfter 3 it stays for sequence 3 and hides from 4 on.
 */
using UnityEngine;

public class ActBasedOnSequenceScript : MonoBehaviour {
	public int deactivateAfter;
	private int currentSequenceID;
	// Use this for initialization
	void Start () 
	{
		GameLevel m_currentLevelManager = (GameManager.levelManager as GameLevel);
		currentSequenceID = m_currentLevelManager.m_gameplayMgr.currentSequenceId;
		DeactivateSelf();
	}
	
	void DeactivateSelf()
	{
		if(currentSequenceID > deactivateAfter)
		{
			gameObject.SetActiveRecursively (false);
		}
	}
}
