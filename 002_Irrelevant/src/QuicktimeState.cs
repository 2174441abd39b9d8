/*
 * One node of a quick-time state machine: on entry it starts a countdown of m_timeToWait, each
 * tick reports elapsed time to the owning sequence, and when the countdown ends it asks the
 * sequence to move on. Input states succeed only if the key was down on some frame before time ran
 * out; ComicPanel states always succeed; End states never move on.
 */
using System;
using UnityEngine;


[Serializable]
public class QuicktimeState
{
	public int m_id;
	public QuicktimeStateType m_type;
	
	public int _success;
	public QuicktimeTransition _successTransition;
	public int _failure;
	public QuicktimeTransition _failureTransition;
	
	public float m_timeToWait;
	public KeyCode m_buttonToPress;
	
	/// <summary>
	/// Must be set before StateEnter, since every member function calls back through it.
	/// </summary>
	public QuicktimeSequence _seqRef;
	
	public QuicktimeSequence seqRef
	{
		set { this._seqRef = value; }	
	}
	
	
	private float timer;
	private bool active;
	
	private bool m_keyPressed;
	
	
	#region Member Functions
	
	public void StateEnter()
	{
		timer = m_timeToWait;
		active = true;
		m_keyPressed = false;
		
		_seqRef.OnEnterState(this.m_id);
		TELSALIA.Utilities.Assert("Entered state : " + this.m_id);
		
	}
	public void StateUpdate()
	{
		timer -= Time.deltaTime;
		
		// Elapsed time is m_timeToWait minus the remaining timer, e.g. a wait of 3 with 2.5 left
		// reports 0.5.
		_seqRef.OnUpdateState(m_id, m_timeToWait - timer);
		
		if(timer > 0)
		{
			if(m_type == QuicktimeStateType.Input)
			{
				TELSALIA.Utilities.Assert("Press key : " + m_buttonToPress);
				// GetKey reads the held state, so holding the key through any frame counts as a
				// press.
				if(Input.GetKey(m_buttonToPress))
				{
					// Reset in StateEnter, so a press does not carry over if the state is entered
					// again.
					m_keyPressed = true;
				}
			}
		}
		else
		{
			if(m_type == QuicktimeStateType.Input)
			{
				if(m_keyPressed)
				{
					_seqRef.TransitionToNextState(true);
				}
				else
				{
					_seqRef.TransitionToNextState(false);
				}
				
			}
			else if(m_type == QuicktimeStateType.ComicPanel)
			{
				_seqRef.TransitionToNextState(true);
			}
			else if(m_type == QuicktimeStateType.End)
			{
				// An End state stays current and keeps being ticked, with elapsed time growing
				// past m_timeToWait.
				return;
			}
		}
	}
	public void StateExit()
	{
		active = false;
		timer = 0;
		
		_seqRef.OnExitState(m_id);
		TELSALIA.Utilities.Assert("Exited state : " + this.m_id);
		
	}
	
	#endregion
}
