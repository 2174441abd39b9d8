/*
 * Holds one timed step of a quicktime sequence: a player clip and one clip per sequence actor,
 * matched by index. SetupAnimations must run first, because it registers each clip by name on its
 * animation component with the sequence's layer. TransitionEnter then plays the clips and starts a
 * countdown of m_time seconds. TransitionUpdate reports the elapsed time to the sequence each call
 * and asks it to end the transition when the countdown reaches zero. TransitionExit clears the
 * state and notifies the sequence.
 */
using UnityEngine;

//Quicktimetransition define animation of player and set of actors
[System.Serializable]
public class QuicktimeTransition
{
    public int m_id;
	public AnimationClip _playerAnim;
	public AnimationClip[] _actorAnim;
	public float m_time;
	private float m_animLength;
    
	public QuicktimeSequence _seqRef;
	public QuicktimeSequence seqRef{set{_seqRef = value;}}
	float timer;

	bool active;

	public void TransitionEnter()
	{
		timer = m_time;
		active = true;
		_seqRef.OnEnterTransition(m_id);
		startAnimations();
		TELSALIA.Utilities.Assert("Entered transition : "+m_id);
	}
	
	public void TransitionUpdate()
	{
		timer -= Time.deltaTime;
		// Elapsed time is m_time minus the remaining timer; with m_time 2, after 0.5 s it reports
		// 0.5.
		_seqRef.OnUpdateTransition(m_id, (m_time - timer));
		if(timer<=0.0f)
		{
			_seqRef.TransitionEnd();
			return;
		}
	}
	
	public void TransitionExit()
	{
		active = false;
		timer = 0.0f;
		_seqRef.OnExitTransition(m_id);
		TELSALIA.Utilities.Assert("Exited transition : "+m_id);
	}
	
	public void SetupAnimations()
	{
		
		if(_seqRef._player.m_actorAnim[_playerAnim.name] == null)
		{
			_seqRef._player.m_actorAnim.AddClip(_playerAnim,_playerAnim.name);
		}

		_seqRef._player.m_actorAnim[_playerAnim.name].layer = QuicktimeSequence.m_animLayer;
		_seqRef._player.m_actorAnim[_playerAnim.name].wrapMode =  UnityEngine.WrapMode.Loop;

		if(_seqRef._actors.Length>0)
		{
			for(int a=0;a<_seqRef._actors.Length;a++)
			{
				// _actorAnim is indexed by actor, so it needs at least as many clips as
				// _seqRef._actors.
				if(_seqRef._actors[a].m_actorAnim[_actorAnim[a].name] == null)
				{
					_seqRef._actors[a].m_actorAnim.AddClip(_actorAnim[a],_actorAnim[a].name);
				}

				_seqRef._actors[a].m_actorAnim[_actorAnim[a].name].layer = QuicktimeSequence.m_animLayer;
				_seqRef._actors[a].m_actorAnim[_actorAnim[a].name].wrapMode =  UnityEngine.WrapMode.Once;
			}
		}

		m_animLength = _seqRef._player.m_actorAnim[_playerAnim.name].length;
	}
	
	void startAnimations()
	{
		_seqRef._player.m_actorAnim.Play(_playerAnim.name,PlayMode.StopAll);
		if(_seqRef._actors.Length>0)
		{
			for(int a=0;a<_seqRef._actors.Length;a++)
			{
				_seqRef._actors[a].m_actorAnim.PlayQueued(_actorAnim[a].name);
			}
		}
	}
	
}
