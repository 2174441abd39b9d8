using UnityEngine;
using System.Collections;

/// <summary>
/// Each entry in aiWaves is spawned in order, and the next one starts only after every enemy of the
/// current one is destroyed.
/// </summary>
[System.Serializable]
public class AI_Wave_Sequence_Controller : MonoBehaviour {
	
	[System.Serializable]
	public class AIWave
	{
		[System.Serializable]
		public class Enemy
		{
			public GameObject aiEnemy;
			[HideInInspector]
			public AIController aiController;
		}
		
		
		public GameObject[] EnableObjectsWithWave;
		/// <summary>
		/// An enemy counts as dead once its aiEnemy reference reads as null, which happens when the
		/// GameObject is destroyed.
		/// </summary>
		public Enemy[] enemySet;	
		/// <summary>
		/// Seconds to wait after the previous wave is cleared before this wave's enemies are
		/// activated.
		/// </summary>
		public float waveDelay;
	}
	
	//--------------------------------
	
	public GameSequence currentSequence; // GameSequence which is controlling this script - Trigger using needs a reference to set call end sequence which is located in GameSequence which is to be triggered
	public bool shouldEndSequenceOnDone = false;//flag for sequence end
	
	public GameObject[] EnableObjectsOnDone; // Gameobject list which have to be activated when the AI wave is complete
	public GameObject[] DisableObjectsOnDone; // Gameobject list which have to be dectivated when the AI wave is complete 
	
	public AIWave[] aiWaves; // List of AI enemies in which each wave of enemies are displayed in o a category
	
	private bool shouldSpawn = true; //flag for spawning next wave of enemy
	
	private int currentWaveIndex = 0;// to make it iterative for wave
	
	private bool shouldDeactivateGroup = false;//flag for deactivating the group after the current sequence
	 /// <summary>
	 /// Counted in FixedUpdate steps, so 100 steps at the default 0.02 s fixed timestep is about
	 /// two seconds.
	 /// </summary>
	 private int delay = 0;
	// Use this for initialization
	void Start () {
		StartCoroutine(ActivateCurrentWave());
	}
	
	void FixedUpdate () 
	{
		// Until the last wave is cleared, every physics step checks whether the current wave is
		// still alive.
		if(!shouldDeactivateGroup)
		{
			if(!CheckIfAnyEnemyAlive())
			{
				CurrentEnemySetIsDead();
			}	
		}
		else
		{
			// Nothing resets delay or shouldDeactivateGroup, so the end actions below repeat every
			// step until DeactivateSelf switches this object off.
			delay--;
			
			if(delay<0)
			{
				EndCurrentSequence();
				EnableObjectsWhenDone();
				DisableObjectsWhenDone();
				// Goes up the hierarchy to AI_Wave_Sequence_Parent, which switches the whole group
				// off.
				gameObject.SendMessageUpwards("DeactivateSelf",SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	
	/**
	 * Helper Function to call anytime
	 * to get count of the enemy set in current wave
	 */
	
	private int GetCurrentEnemySetCount()
	{
		return aiWaves[currentWaveIndex].enemySet.Length ;
	}
	
	
	//Function to activate current whole wave in one go
	private IEnumerator ActivateCurrentWave()
	{
		// The wait also covers the first wave, so a nonzero delay on wave zero holds back the
		// start.
		yield return new WaitForSeconds(aiWaves[currentWaveIndex].waveDelay);
		
		// Every enemy in the set must be assigned; a null entry throws here.
		for(var enemyID=0;enemyID<GetCurrentEnemySetCount();enemyID++)
		{
			var ObjectToActivate = aiWaves[currentWaveIndex].enemySet[enemyID].aiEnemy;
			
			ObjectToActivate.SetActiveRecursively(true);
			aiWaves[currentWaveIndex].enemySet[enemyID].aiController = ObjectToActivate.GetComponent<AIController>();
			if(aiWaves[currentWaveIndex].enemySet[enemyID].aiController)
			{
			}
		}
		
				ActivateAssiciateObjects();
	}
	
	private void ActivateAssiciateObjects()
	{
		for(var enemyID=0;enemyID<aiWaves[currentWaveIndex].EnableObjectsWithWave.Length;enemyID++)
		{
			aiWaves[currentWaveIndex].EnableObjectsWithWave[enemyID].SetActiveRecursively(true);
		}
	}
	
	//Check if any of the enemies in the current group is alive
	private bool CheckIfAnyEnemyAlive()
	{
		var result = false;
		// An empty enemySet reads as all dead, so that wave is skipped on the next physics step.
		for(var enemyID=0;enemyID<GetCurrentEnemySetCount();enemyID++)
		{
			var val = aiWaves[currentWaveIndex].enemySet[enemyID].aiEnemy != null ;
			result |= val;
		}
		return result;
	}
	
	//flag to change and control enemy in in set  and
	private void CurrentEnemySetIsDead()
	{
		// Each wave after the first is started by its coroutine once the previous wave is cleared.
		if(currentWaveIndex<aiWaves.Length - 1)
		{
			currentWaveIndex++;
			StartCoroutine(ActivateCurrentWave());
		}
		else
		{
			shouldDeactivateGroup = true;
			// Gives about 100 physics steps before the end actions run.
			delay = 100;
		}
	}
	
	private void EndCurrentSequence()
	{
		Debug.Log("End Sequence");
        if(shouldEndSequenceOnDone && currentSequence != null)
        {
           currentSequence.TriggerSequenceEnd(true);
        }
	}
	
	private void EnableObjectsWhenDone()
	{
		// As in the disable list, null entries are skipped.
		for(var idx=0;idx<EnableObjectsOnDone.Length;idx++)
		{
			GameObject obj = EnableObjectsOnDone[idx];
			if(obj != null)
				obj.SetActiveRecursively(true);
		}
	}
	
	private void DisableObjectsWhenDone()
	{
		for(var idx=0;idx<DisableObjectsOnDone.Length;idx++)
		{
			if(DisableObjectsOnDone[idx] != null)
			{
				GameObject obj = DisableObjectsOnDone[idx];
				obj.SetActiveRecursively(false);
			}
		}
	}
}
