/*
 * Abstract base for sequence components: it stores a GameplayManager reference, optionally unloads
 * unused assets, and toggles listed objects, behaviours, colliders and renderers around the
 * sequence's lifetime. SequenceInitialize must run before subclasses report results, since they do
 * so through m_gmpyManager; it then runs the enable pass. SequenceDestroy starts the disable pass
 * and forces garbage collection. Subclasses implement the start, pause, resume, end and
 * trigger-end hooks and may override the save and load hooks, whose defaults return empty data and
 * true.
 */
using UnityEngine;
using System.Collections;

public abstract class GameSequence : MonoBehaviour 
{
	
	public bool m_isLevelEndSequence = false;
	public bool m_isCheckpoint = false;
	
	// any game variables that were changed by this script should be saved and loaded with this flag
	public bool m_isSaveable = false;

	public bool m_isEnabledAtStart = false;
	
	public bool m_fadeAtStart = false;
	public bool m_fadeAtEnd = false;
	
	// good for cleanup
	// as it is advised to unload assets from the
	// bundle at the time of script unload, rather than
	// putting it in one list of all other sequences 
	public bool m_unloadUnusedAssetsAtStart = false;
	public bool m_unloadUnusedAssetsAtEnd = false;

	public float m_startWaitTime = 0f;
	public float m_endWaitTime = 0f;

	public EnableGameObject[] ObjectsToEnable;
	
	public MonoBehaviour[] BehaviourToEnable;
	
	public Collider[] CollidersToEnable;
	
	public Renderer[] RenderersToEnable;
	
	public DisableGameObject[] ObjectsToDisable;
	
	public MonoBehaviour[] BehaviourToDisable;
	
	public Collider[] CollidersToDisable;
	
	public Renderer[] RenderersToDisable;
	
	public abstract void SequenceStart(SequenceData a_seqData);
	public abstract void SequenceStartFromScratch(Object a_gameData);
	public abstract void SequencePause();
	public abstract void SequenceResume();
	public abstract void SequenceEnd();
	public abstract void TriggerSequenceEnd(bool result);
	
	/// <summary>
	/// Not set in this class; the comic-panel and cutscene Update methods do nothing while it is
	/// false.
	/// </summary>
	public bool m_isActive = false;
	
	/// <summary>
	/// Cleared by the comic-panel and cutscene SequenceStart methods.
	/// </summary>
	public bool m_canPauseOnApplicationResume = true;
	
	public bool m_enableObjectsOnStart = true;
	public bool m_disableObjectsOnEnd = true;
	
	public bool m_deleteSequenceScriptOnEnd = true;
	
	/// <summary>
	/// Null until SequenceInitialize runs.
	/// </summary>
	protected GameplayManager m_gmpyManager;
	
	public void SequenceInitialize(GameplayManager a_gmpyMgrRef)
	{
		m_gmpyManager = a_gmpyMgrRef;
		
		if(m_unloadUnusedAssetsAtStart)
		{
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		
		
		EnableLoop();
	}
	
	public void SequenceDestroy()
	{
		// Started by name; a coroutine runs synchronously up to its first yield, so all the
		// disabling happens inside this call.
		StartCoroutine("DisableLoop");
		
		if(m_unloadUnusedAssetsAtEnd)
		{
			Debug.Log( "Unloading assets");
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		
		// Garbage is collected here whether or not assets were unloaded.
		System.GC.Collect();
	}
	
	public virtual void SequenceBranched(){}
	public virtual void SequenceBranchResumed(){}
	
	public virtual void SequenceForceEnd(){}
	
	
	private void EnableLoop()
	{
		if(m_enableObjectsOnStart)
		{
			int result = 0;
			// list of objects
			foreach(EnableGameObject go in ObjectsToEnable)
			{
				if(go.ObjectToEnable != null)
				{
					// The object itself is activated first; Recursive also activates all its
					// children.
					go.ObjectToEnable.active = true;
		 
					if(go.Recursive == true)
					{
						go.ObjectToEnable.SetActiveRecursively(true);
					}
		 
					result++;
				}
			}
			
			// Null entries are skipped in each list.
			foreach(MonoBehaviour mb in BehaviourToEnable)
			{
				if(mb != null)
				{
					mb.enabled = true;
				}
			}
			foreach(Collider co in CollidersToEnable)
			{
				if(co != null)
				{
					co.enabled = true;
				}
			}
			foreach(Renderer rn in RenderersToEnable)
			{
				if(rn != null)
				{
					rn.enabled = true;
				}
			}
		}
	}
	
	private IEnumerator DisableLoop()
	{
		if(m_disableObjectsOnEnd)
		{
			// Behaviours, colliders and renderers are switched off before the listed objects are
			// handled, and null entries are skipped.
			foreach(MonoBehaviour mb in BehaviourToDisable)
			{
				if(mb != null)
				{
					mb.enabled = false;
				}
			}
			foreach(Collider co in CollidersToDisable)
			{
				if(co != null)
				{
					co.enabled = false;
				}
			}
			foreach(Renderer rn in RenderersToDisable)
			{
				if(rn != null)
				{
					rn.enabled = false;
				}
			}
			foreach(DisableGameObject go in ObjectsToDisable)
			{
				if(go.ObjectToDisable != null)
				{			
					// Delete takes precedence over Recursive; with neither flag only the object
					// itself is deactivated.
					if(go.Delete == true)
					{
						Destroy(go.ObjectToDisable);
					}
					else if(go.Recursive == true)
					{
						go.ObjectToDisable.SetActiveRecursively(false);
					}
					else 
					{
						go.ObjectToDisable.active = false;
					}

				}
			}
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Default save data is a new, empty SequenceData.
	/// </summary>
	public virtual SequenceData getSaveData()
	{
		return new SequenceData();
	}
	
	/// <summary>
	/// The default reports success without reading the data.
	/// </summary>
	public virtual bool setLoadData(LevelData a_loadData)
	{
		return true;			
	}

}

/// <summary>
/// Entry for EnableLoop; Recursive also activates the object's children.
/// </summary>
[System.Serializable]
public class EnableGameObject
{
	public GameObject ObjectToEnable;
	public bool Recursive;
}

/// <summary>
/// Entry for DisableLoop; Delete destroys the object and overrides Recursive.
/// </summary>
[System.Serializable]
public class DisableGameObject
{
	public GameObject ObjectToDisable;
	public bool Recursive;
	public bool Delete;
}
