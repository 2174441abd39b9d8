/*
 * Plays one animated comic-panel prefab loaded from the current level's asset bundle, raises timed
 * events during playback, and ends when the clip's length has run out. SequenceStart shows a black
 * screen, disables the GUI and starts the loadData coroutine. loadData instantiates the prefab and
 * calls initializeData, which scales it, reads its clip, switches providers and sets m_Loaded.
 * Update then counts down m_delay, starts the clip, counts down m_animLength and dispatches events
 * in time order to the subclass through OnComicPanelEvent and OnComicPanelEnd. SequenceEnd waits
 * one fade length before reverting providers, re-enabling the GUI and destroying or hiding the
 * prefab.
 */
using UnityEngine;
using System.Collections;

public abstract class ComicPanelSequence : GameSequence 
{
	/// <summary>
	/// A single actor: loadData replaces m_Actor with the instantiated prefab, and initializeData
	/// replaces m_ActorMotion with that prefab's default Animation clip.
	/// </summary>
	public ComicPanelActor m_ComicPanelActors = null;
	
	/// <summary>
	/// Seconds Update waits after loading before playing the clip; it is counted down in place each
	/// frame.
	/// </summary>
	public float m_delay = 0.0f;
	
	/// <summary>
	/// Chooses which axes handleScaling multiplies by the GUI aspect factor.
	/// </summary>
	public ComicPanelScaleType m_scaleType = ComicPanelScaleType.Both;
	
	private bool m_Started = false;
	private bool m_Loaded = false;
	
	public PlayerCutsceneProvider m_comicpanelPlayerProvider;
	public ComicPanelCameraProvider m_comicpanelCameraProvider;
	
	private Animation m_animationComponentToCheck;
	
	/// <summary>
	/// Remaining play time in seconds, taken from the clip length and reduced each frame; reaching
	/// zero or below ends the panel.
	/// </summary>
	private float m_animLength;

	private object prefab;
	public string m_comicPanelPrefabPath = null;
	
	public bool m_destroyOnEnd = true;

	/// <summary>
	/// Events to raise during playback; StartComicPanel resets their flags and sorts this array in
	/// place by m_time.
	/// </summary>
	public CutsceneEvent[] m_CutsceneEvents;

	private float m_nextEventTime;
	private float m_currentTime;
	private int m_currentEventIndex;
	private bool m_endOfTimeline;

	protected abstract void OnComicPanelEvent(int a_eventId);
	protected abstract void OnComicPanelEnd();
	
	public string comicPanelName;

	/// <summary>
	/// Kept after loading so handleDestroyComicPanelObjects can later call Unload(true) on it.
	/// </summary>
	AssetBundle comicPanelBundle;

	public override void SequenceStart(SequenceData a_seqData)
	{
		GameManager.fadeManager.ShowBlackScreen();
		
		
		m_canPauseOnApplicationResume = false;
		GameManager.guiManager.Enabled = false;
		
		StartCoroutine(loadData());
	}
	private IEnumerator loadData()
	{
		string currentLevelDataBundleName = GameManager.gameManager.CurrentLevel.CPAssetBundleName;
		// The app version is the cache version, so a cached bundle is reused only while
		// m_appVersion matches; otherwise it is downloaded again.
		WWW assetBundleWWW = WWW.LoadFromCacheOrDownload(LoadingProgress.m_savePath + currentLevelDataBundleName, GameManager.gameManager.m_appVersion);
		yield return assetBundleWWW;
		
		// Either a request error or a missing bundle takes the failure path and nothing is
		// instantiated.
		if (assetBundleWWW.error != null || assetBundleWWW.assetBundle == null)
		{
			TELSALIA.Utilities.AssertError("Comic panel bundle failed to load! Skipping & moving to next sequence.");
			assetBundleWWW.Dispose();
			GameManager.fadeManager.HideBlackScreen();
			// Ends the way a finished panel does (the subclass picks the next step); a sequence
			// that already reported its result is left alone.
			if (m_isActive)
				OnComicPanelEnd();
			yield break;
		}
		
		comicPanelBundle = assetBundleWWW.assetBundle;
		assetBundleWWW.Dispose();
		assetBundleWWW = null;
		
		// The asset is loaded by comicPanelName and instantiated; Unload(false) then releases the
		// bundle's own data while the instantiated object stays in the scene.
		m_ComicPanelActors.m_Actor = (GameObject) Instantiate(comicPanelBundle.Load(comicPanelName));
		comicPanelBundle.Unload(false);
		System.GC.Collect();
		
		initializeData();
		
		
		yield return 1;
	}
	
	private void initializeData()
	{
		// Scaling is applied to the fresh instance's transform before it is activated and played.
		handleScaling();
		
		// fetch the legacy motion info and the length of the motion from the anim obj
		Animation actorAnim = m_ComicPanelActors.m_Actor.GetComponent<Animation>();
		
		// The clip is the prefab Animation component's default clip, and its length decides how
		// long Update lets the panel run.
		m_ComicPanelActors.m_ActorMotion = actorAnim.clip;
		m_animLength = m_ComicPanelActors.m_ActorMotion.length;

		#region Check for Possible Errors & Anomalies and call GOTO NEXT SEQUENCE IF ERROR FOUND!

		if (m_ComicPanelActors == null) 
		{
			TELSALIA.Utilities.AssertError("Please specify the actors for the Cutscene! Skipping & moving to next sequence.");
			this.m_gmpyManager.SequenceResult(true);
			return;
		}

		#endregion

		#region Initializations of Actor & Camera Motions

		// init _ actors
		if (!m_ComicPanelActors.m_Actor.active)
		{
			m_ComicPanelActors.m_Actor.SetActiveRecursively(true);
		}
		
		// WrapMode.Once makes the clip play a single time.
		m_ComicPanelActors.m_ActorMotion.wrapMode = WrapMode.Once;
		
		ProviderController.providerControl.RequestChangeProvider(m_comicpanelPlayerProvider, m_comicpanelCameraProvider);
		
		// m_Loaded gates Update; until it is set neither the delay nor playback advances.
		m_Loaded = true;
		
		OnComicPanelLoad();

		#endregion
	}
	/// <summary>
	/// Called once loading finishes; the default hides the black screen that SequenceStart showed,
	/// so an override that skips the base call leaves it up.
	/// </summary>
	protected virtual void OnComicPanelLoad()
	{
		GameManager.fadeManager.HideBlackScreen();
	}
	
	public override void SequenceEnd()
	{
		StartCoroutine(WaitForSomeTimeBeforeEnding());
	}
	/// <summary>
	/// The cleanup runs after this delay, so the prefab stays in the scene for one fade length
	/// after SequenceEnd returns.
	/// </summary>
	private IEnumerator WaitForSomeTimeBeforeEnding()
	{
		yield return new WaitForSeconds(GameManager.fadeManager.m_fadeLength);
		ProviderController.providerControl.RequestRevertToDefaultProvider();
		GameManager.guiManager.Enabled = true;
		handleDestroyComicPanelObjects();
	}
	
	public virtual void Update()
	{
		if(!m_isActive || !m_Loaded) return;
		
		// Pressing L ends the panel early through the same path as a finished clip; EndComicPanel
		// ignores it before playback has started.
		if(Input.GetKeyDown(KeyCode.L))
		{
			EndComicPanel();
		}
		
		if(!m_Started)
		{
			// Example: with m_delay 0.5 at 60 fps it drops by about 0.0167 per frame, so playback
			// starts after roughly 30 frames, once the value goes below zero.
			m_delay -= Time.deltaTime;
			
			if(m_delay < 0f)
			{
				m_Started = true;
				StartComicPanel();
			}
		}
		else
		{
			// Events are handled only while time remains, so an event timed at or beyond the clip
			// length is never raised.
			m_animLength -= Time.deltaTime;
			
			if(m_animLength <= 0f)
			{
				EndComicPanel();
			}
			else
			{
				HandleComicPanelEvents();
			}
		}
	}
	
	private void StartComicPanel()
	{
		if(!m_Started)
			return;
		m_ComicPanelActors.m_Actor.animation.Play(m_ComicPanelActors.m_ActorMotion.name);
		
		m_animationComponentToCheck = m_ComicPanelActors.m_Actor.animation;
		

		// Defaults for an empty or null event list; HandleComicPanelEvents returns early in that
		// case, so they are not read.
		m_currentEventIndex = -1;
		m_nextEventTime = 100000.0f;
		
		m_endOfTimeline = false;
		
		if(m_CutsceneEvents != null && m_CutsceneEvents.Length > 0)
		{
			foreach(CutsceneEvent res in m_CutsceneEvents)
			{
				res.IsRaised = false;
			}
			// Ascending order lets HandleComicPanelEvents walk the array with a single forward
			// index.
			System.Array.Sort<CutsceneEvent>(m_CutsceneEvents, sortEventTimeline);
			
			m_currentEventIndex = 0;
			m_nextEventTime = m_CutsceneEvents[m_currentEventIndex].m_time;
			
			m_currentTime = 0;
		}
     
	}
	
	private void EndComicPanel()
	{
		if(!m_Started)
			return;
		
		// Only the subclass is notified here; provider revert and object cleanup happen later in
		// SequenceEnd.
		OnComicPanelEnd();
	}
	
	private void handleDestroyComicPanelObjects()
	{
		// True destroys the instance and unloads the bundle together with its loaded assets; false
		// only deactivates the instance and its children.
		if(m_destroyOnEnd)
		{
			Debug.Log( "Destroying comic panel");
			Destroy(m_ComicPanelActors.m_Actor);
			if(comicPanelBundle != null)
			{
				comicPanelBundle.Unload(true);
				comicPanelBundle = null;
				
			}
			
		}
		else 
		{
			if (m_ComicPanelActors.m_Actor.active)
			{
				m_ComicPanelActors.m_Actor.SetActiveRecursively(false);
			}
		}
	}
	
	private void HandleComicPanelEvents()
	{
		if(m_CutsceneEvents == null)
			return;
		
		if(m_CutsceneEvents.Length < 1 || m_endOfTimeline)
			return;
		
		// At most one event is raised per frame: for two events both at 1.0, the first fires on
		// the frame time passes 1.0 and the second on the next frame.
		m_currentTime += Time.deltaTime;
		
		// The comparison is strict, so an event at time 0 fires on the first frame with a positive
		// delta.
		if(m_currentTime > m_nextEventTime)
		{
			OnComicPanelEvent(m_CutsceneEvents[m_currentEventIndex].m_eventId);
			m_CutsceneEvents[m_currentEventIndex].IsRaised = true;
			
			m_currentEventIndex++;
			
			if(m_currentEventIndex >= m_CutsceneEvents.Length)
			{
				m_endOfTimeline = true;
				return;
			}
			
			m_nextEventTime = m_CutsceneEvents[m_currentEventIndex].m_time;
			
		}
	}
	
	
	/// <summary>
	/// Orders events by ascending m_time for Array.Sort.
	/// </summary>
	int sortEventTimeline(CutsceneEvent _a, CutsceneEvent _b)
	{
		if(_a.m_time < _b.m_time) return -1;
		else return 1;
	}
	/// <summary>
	/// Both multiplies x by UI_ASPECT_XSCALE and copies the new x into y, e.g. (2, 3, 1) with
	/// factor 1.5 becomes (3, 3, 1); X_Only and Y_Only scale one axis by that factor; z never
	/// changes.
	/// </summary>
	private void handleScaling()
	{
		// scale it up!
			
		if(m_scaleType == ComicPanelScaleType.Both)
		{
			Vector3 scale =  m_ComicPanelActors.m_Actor.transform.localScale;
			scale.x *= GameManager.guiManager.UI_ASPECT_XSCALE;
			scale.y = scale.x;
			m_ComicPanelActors.m_Actor.transform.localScale = scale;
		}
		else if(m_scaleType == ComicPanelScaleType.X_Only)
		{
			Vector3 scale =  m_ComicPanelActors.m_Actor.transform.localScale;
			scale.x *= GameManager.guiManager.UI_ASPECT_XSCALE;
			m_ComicPanelActors.m_Actor.transform.localScale = scale;
		}
		else if(m_scaleType == ComicPanelScaleType.Y_Only)
		{
			Vector3 scale =  m_ComicPanelActors.m_Actor.transform.localScale;
			scale.y *= GameManager.guiManager.UI_ASPECT_XSCALE;
			m_ComicPanelActors.m_Actor.transform.localScale = scale;
		}
	}
	
}
