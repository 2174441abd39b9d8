/*
 * Runs a quick-time event as a state machine of QuicktimeState nodes linked by QuicktimeTransition
 * objects. SequenceStart makes startState current, sets up transition animations, stops every
 * actor's animation and enters that state. Once m_active is true, Update ticks either the current
 * state or the current transition. A state reports its outcome through TransitionToNextState,
 * which picks the next state by id and the matching transition, exits the state and enters the
 * transition. TransitionEnd then makes the chosen state current and enters it.
 */
using UnityEngine;

public abstract class QuicktimeSequence : GameSequence 
{
	public const int m_animLayer = 15000;
	
	public QuicktimeActor _player;
	public QuicktimeActor[] _actors;
	
	public QuicktimeState[] m_states;
	
	public QuicktimeTransition[] m_transitions;
	
	public QuicktimeState startState;
	
	protected QuicktimeState m_currentState;
	protected QuicktimeState m_nextState;
	
	protected QuicktimeTransition m_currentTransition;
	
	/// <summary>
	/// Decides whether Update ticks the current state or the current transition.
	/// </summary>
	protected QuicktimeSequenceState m_state;
	
	protected bool m_active;
	
	
	protected float timer;
	
	#region Common Sequence Functions
	
	private void Awake()
	{
	}
	
	public override void SequenceStart(SequenceData a_seqData)
	{
		m_currentState = startState;
		m_state = QuicktimeSequenceState.State;
		
		timer = 0f;
		
		// m_active is left to the subclass, which decides when the prompts begin.
		setupAnimationStates();
		m_currentState.StateEnter();

	}
	
	public override void SequenceEnd()
	{
		TELSALIA.Utilities.Assert("QTE End");
		
		ProviderController.providerControl.RequestRevertToDefaultProvider();
	}
	// Update is called once per frame
	public virtual void Update() 
	{
		if(m_active)
		{
			// either tick the state or the animation
			if(m_state == QuicktimeSequenceState.State)
			{
				m_currentState.StateUpdate();
			}
			else if(m_state == QuicktimeSequenceState.Transition)
			{
				m_currentTransition.TransitionUpdate();
			}
		}
	}
	
	#endregion
	
	
	public void TransitionToNextState(bool a_success)
	{
		if(a_success)
		{
			// The next state is found by the _success or _failure id; an id missing from m_states
			// yields null.
			m_nextState = getStateById(m_currentState._success);
			m_currentTransition = m_currentState._successTransition;
		}
		else
		{
			m_nextState = getStateById(m_currentState._failure);
			m_currentTransition = m_currentState._failureTransition;
		}
		// The mode switches before exit and enter run, so the next Update ticks the transition.
		m_state = QuicktimeSequenceState.Transition;
		
		// exit current state & animation
		m_currentState.StateExit();
		
		
		// enter next transition & anim
		m_currentTransition.TransitionEnter();
	}
	
	public void TransitionEnd()
	{
		// The transition's exit runs after the state switch but before the new state's enter.
		m_currentState = m_nextState;
		m_state = QuicktimeSequenceState.State;
		m_currentTransition.TransitionExit();
		

		m_currentState.StateEnter();
		
	}

	#region Interfaces for derived script listeners

	public virtual void OnEnterState(int a_stateId)
	{}
	public virtual void OnUpdateState(int a_stateId, float a_time)
	{}
	public virtual void OnExitState(int a_stateId)
	{}
	
	public virtual void OnEnterTransition(int a_tranId)
	{}
	public virtual void OnUpdateTransition(int a_tranId, float a_time)
	{}
	public virtual void OnExitTransition(int a_tranId)
	{}

	#endregion

	
	// helpers /////
	private QuicktimeState getStateById(int a_id)
	{
		// Linear search; with duplicate ids the first match wins.
		for(int i = 0; i < m_states.Length; i++)
		{
			if(m_states[i].m_id == a_id)
			{
				return m_states[i];
			}
		}
		return null;
	}
	
	private void setupAnimationStates()
	{
		// Every transition's animations are set up and every actor stopped before the first state
		// is entered.
		for(int i = 0; i < m_transitions.Length; i++)
		{
			m_transitions[i].SetupAnimations();
		}
		for(int i = 0; i < _actors.Length; i++)
		{
			_actors[i].m_actorAnim.Stop();
		}
		
	}
}
