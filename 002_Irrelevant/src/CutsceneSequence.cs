/*
 * Plays an authored cutscene made of scene actors and a camera entry, raising timed events and
 * ending when the first actor's animation stops. SequenceStart disables GUI and input, activates
 * the actors, hands the camera parent, FOV and offsets to the camera provider and switches
 * providers. Update then counts down m_delay, calls StartCutscene to play clips according to
 * m_type, and polls the first actor's Animation each frame. When it stops, EndCutscene reverts
 * providers, destroys or hides the objects and calls the subclass's OnCutsceneEnd; SequenceEnd
 * itself only re-enables the GUI.
 */
using UnityEngine;

public abstract class CutsceneSequence : GameSequence 
{
	/// <summary>
	/// Element 0 is special: Single plays only its clip, and its Animation decides when every type
	/// of cutscene ends.
	/// </summary>
	public CutsceneActor[] m_CutsceneActors = null;
	/// <summary>
	/// Required for every type: SequenceStart aborts when it is null and always reads
	/// m_CameraParent from it.
	/// </summary>
	public CutsceneCamera m_Camera = null;
	
	/// <summary>
	/// Selects which clips StartCutscene plays and which objects are destroyed or hidden at the
	/// end.
	/// </summary>
	public CutsceneType m_type;
	
	public CutsceneEvent[] m_CutsceneEvents;
	
	public float m_delay = 0.0f;
	
	// for quick fixing sequences
	// these positions will move the cutscene
	// player and cutscene to some other position or area
	// other scripts might need to adjust themselves
	// accordingly
	public Vector3 m_PositionOffset = new Vector3();
	public Vector3 m_RotationOffset = new Vector3();

	/// <summary>
	/// Copied to the camera provider's FOV in SequenceStart.
	/// </summary>
	public float m_CameraFOV = 60.0f;

	private bool m_Started = false;
	
	public bool m_destroyOnEnd = true;
	
	public PlayerCutsceneProvider m_cutscenePlayerProvider;
	public CutsceneCameraProvider m_cutsceneCameraProvider;
	
	/// <summary>
	/// The first actor's Animation; once its isPlaying turns false the cutscene ends.
	/// </summary>
	private Animation m_animationComponentToCheck;

	private float m_nextEventTime;
	private float m_currentTime;
	private int m_currentEventIndex;
	private bool m_endOfTimeline;

	protected abstract void OnCutsceneEvent(int a_eventId);
	protected abstract void OnCutsceneEnd();
	
	public override void SequenceStart(SequenceData a_seqData)
	{
		m_canPauseOnApplicationResume = false;
		GameManager.guiManager.Enabled = false;
		GameManager.inputManager.Enabled = false;

		// Missing actors or camera report the sequence as finished and skip the rest, including
		// the provider change; individual actor entries are not checked here.
		if(m_CutsceneActors == null || m_CutsceneActors.Length == 0 || m_Camera == null)
		{
			TELSALIA.Utilities.AssertError("Please specify the actors for the Cutscene! Skipping & moving to next sequence.");
			this.m_gmpyManager.SequenceResult(true);
			return;
		}
		
		// init all actors
        foreach (CutsceneActor ca in m_CutsceneActors)
        {
			if (!ca.m_Actor.active)
			{
		       ca.m_Actor.SetActiveRecursively(true);
			}
			
			ca.m_ActorMotion.wrapMode = WrapMode.Once;
		}
		
		// Only Multiple activates and animates the camera object; the other types leave it
		// untouched.
		if(m_type == CutsceneType.Multiple)
		{
			// init camera
			m_Camera.m_Actor.SetActiveRecursively(true);
			m_Camera.m_ActorMotion.wrapMode = WrapMode.Once;
		}
		
		// The camera provider is fully configured before RequestChangeProvider switches to it.
		m_cutsceneCameraProvider.csObject = m_Camera.m_CameraParent;
		m_cutsceneCameraProvider. FOV =  m_CameraFOV;
		
		// also initialize the _Offsets
		m_cutsceneCameraProvider. PositionOffset = m_PositionOffset;
		m_cutsceneCameraProvider. RotationOffset = m_RotationOffset;
		
		m_cutscenePlayerProvider.m_type = m_type;
		ProviderController.providerControl.RequestChangeProvider(m_cutscenePlayerProvider, m_cutsceneCameraProvider);
	}
	
	public override void SequenceEnd()
	{
		GameManager.guiManager.Enabled = true;
	}
	
	public virtual void Update()
	{
		if(!m_isActive) return;
		if(!m_Started)
		{
			m_delay -= Time.deltaTime;
			
			if(m_delay < 0f)
			{
				m_Started = true;
				StartCutscene();
			}
		}
		else
		{
			// With WrapMode.Once the first actor stops when its clip finishes; any event not yet
			// raised by then never fires.
			if(m_animationComponentToCheck.isPlaying)
			{
				HandleCutsceneEvents();
			}
			else
			{
				EndCutscene();
			}
		}
	}
	
	private void StartCutscene()
	{
		if(!m_Started)
			return;
		// Defaults for an empty or null event list; HandleCutsceneEvents returns early in that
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
			System.Array.Sort<CutsceneEvent>(m_CutsceneEvents, sortEventTimeline);
			
			m_currentEventIndex = 0;
			m_nextEventTime = m_CutsceneEvents[m_currentEventIndex].m_time;
			
			m_currentTime = 0;
		}
		
		
		// Single plays the first actor only, Multiple plays every actor plus the camera clip,
		// NoCamMultiple plays every actor without the camera.
		switch (m_type) 
		{

		case CutsceneType.Single:
			m_CutsceneActors[0].m_Actor.animation.Play(m_CutsceneActors[0].m_ActorMotion.name);
			break;
			
		case CutsceneType.Multiple:
			foreach(CutsceneActor res in m_CutsceneActors)
			{
				res.m_Actor.animation.Play(res.m_ActorMotion.name);
			}
			m_Camera.m_Actor.animation.Play(m_Camera.m_ActorMotion.name);
			break;
			
		case CutsceneType.NoCamMultiple:

			foreach(CutsceneActor res in m_CutsceneActors)
			{
				res.m_Actor.animation.Play(res.m_ActorMotion.name);
			}
			break;
			
		}
			
		// Always the first actor's Animation, whatever m_type is.
		m_animationComponentToCheck = m_CutsceneActors[0].m_Actor.animation;
     
	}
	
	private void EndCutscene()
	{
		if(!m_Started)
			return;
		
		// Providers are reverted before objects are destroyed, and the subclass is notified last.
		ProviderController.providerControl.RequestRevertToDefaultProvider();
		
		// handling game object end
		
		handleDestroyCutsceneObjects();
		OnCutsceneEnd();
	}

	private void handleDestroyCutsceneObjects()
	{
		if(m_destroyOnEnd)
		{
			// Single destroys only the first actor; the other two types destroy each actor, the
			// camera object and the camera parent that still exist, the bool casts using Unity's
			// destroyed-object check.
			switch (m_type) 
			{

				case CutsceneType.Single:
					Destroy(m_CutsceneActors[0].m_Actor);
					break;
				
				case CutsceneType.Multiple:

					foreach(CutsceneActor res in m_CutsceneActors)
					{
						if((bool)res.m_Actor)
						{
							Destroy(res.m_Actor);
						}
					}

					if((bool)m_Camera.m_Actor)
					{
						Destroy(m_Camera.m_Actor);
					}
				
					if((bool)m_Camera.m_CameraParent)
					{
						Destroy(m_Camera.m_CameraParent);
					}
					break;
				case CutsceneType.NoCamMultiple:

					foreach(CutsceneActor res in m_CutsceneActors)
					{
						if((bool)res.m_Actor)
						{
							Destroy(res.m_Actor);
						}
					}

					if((bool)m_Camera.m_Actor)
					{
						Destroy(m_Camera.m_Actor);
					}
				
					if((bool)m_Camera.m_CameraParent)
					{
						Destroy(m_Camera.m_CameraParent);
					}
					break;
			}
		}
		else 
		{
			// When objects are kept, every active actor is deactivated with its children, and the
			// camera object only for Multiple.
			foreach(CutsceneActor res in m_CutsceneActors)
			{
				if (res.m_Actor.active)
				{
					res.m_Actor.SetActiveRecursively(false);
				}
			}
		
			if (m_type == CutsceneType.Multiple)
			{
				m_Camera.m_Actor.SetActiveRecursively(false);
			}
		}
	}
	
	private void HandleCutsceneEvents()
	{

		if(m_CutsceneEvents == null)
			return;
		
		if(m_CutsceneEvents.Length < 1 || m_endOfTimeline)
			return;
		
		
		// At most one event is raised per frame, and the comparison is strict, so an event at time
		// 0 fires on the first frame with a positive delta.
		m_currentTime += Time.deltaTime;
		
		if(m_currentTime > m_nextEventTime)
		{
			OnCutsceneEvent(m_CutsceneEvents[m_currentEventIndex].m_eventId);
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
	private int sortEventTimeline(CutsceneEvent _a, CutsceneEvent _b)
	{
		if(_a.m_time < _b.m_time) return -1;
		else return 1;
	}
}
