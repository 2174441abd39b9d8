using UnityEngine;
using TELSALIA;
using System.Collections;

/// <summary>
/// Gameplay manager class.
/// Drives the gameplay part of the game.
/// IT is instantiated by the Level manage at every level to manage the gameplay part of the level.
/// Relies on sequence to do its job.
/// </summary>
public class GameplayManager : MonoBehaviour
{
    // Game has total of these gameplay states.
    GameState m_state;

    // Specifies all the sequences of the current level
    public Sequence[] m_Sequences;
    // Starting sequence of the current level - useful for debugging in Editor.
    public int m_StartSequence = 1;
    
    // Next level to move to when complete.
    public string m_NextLevel;
	
	// Specifies if the game play part of the level has started.
    private bool m_gameplayActive = false;
    
    // Attributes
    // Curent sequence being played.
    private Sequence m_currentSequence;
    // Last Checkpoint sequence
    private Sequence m_checkpointSequence;
    // Last Pushed sequence
    private Sequence m_branchPushedSequence;
    // Specifies if the current sequence is the branched one.
    private bool m_isCurrentSequenceBranched;
    // Specifies if the gameplay manager is ready to play.
    private bool m_isInitialized;

    // The level manager of the level it belongs to.
    private GameLevel m_lvlManager;

    private bool m_firstSequence;

    public GameObject m_playerRef;

    // called to let subscribed objects know that a Sequence has been changed for some reason, this is
    // useful for determining information regarding the sequence for use in another script quickly and
    // avoids static members that give access to everything from everything
    // int parameter is the sequences ID number
    // enum parameter holds the info as to why the sequence has been changed
    public GameplaySequenceChangeListener sequenceListener;

    public LevelData CheckpointSequenceData
    {
        get 
        {
            Debug.Log("Check point sequence : " + m_checkpointSequence);
            return m_checkpointSequence != null ? m_checkpointSequence.m_savedData : null;
        }
    }

    public bool isCheckpointSet
    {
        get { return m_checkpointSequence != null ? true : false; }
    }

    public int CheckpointSequenceID
    {
        get { return m_checkpointSequence != null ? m_checkpointSequence.m_SequenceId : 1; }
    }

    public bool canPauseOnApplicationResume
    {
        get 
        {
            if (m_currentSequence != null && m_currentSequence.m_Sequence)
            {
                if (m_currentSequence.m_Sequence.m_isActive)
                {
                    return m_currentSequence.m_Sequence.m_canPauseOnApplicationResume;
                }
                Debug.Log("Current sequence is inActive");
                return false;
            }
            Debug.Log("Current sequence null");     
            return false;
        }
    }

    public int currentSequenceId
    {
        get{ return m_currentSequence == null ? -1 : m_currentSequence.m_SequenceId;}
    }

    /// <summary>
    /// Call when the object is instantiated.
    /// It deactivates all the scripts by default. 
    /// They will be enabled by the sequence manager appropriately.
    /// </summary>
    void Awake()
    {
        // Sequences not flagged to be enabled at start are deactivated until their turn comes.
        DeactivateSequenceScripts();
    }
    
    /// <summary>
    /// Initializes the gameplay instance with some data it needs to access.
    /// </summary>
    /// <param name="a_lvlManager">The level manager this gamelevel is associated with.</param>
    public void InitializeGameplay(GameLevel a_lvlManager)
    {
        m_lvlManager = a_lvlManager;
        m_playerRef = m_lvlManager.playerRef;
        m_isInitialized = true;
    }

    /// <summary>
    /// Starts the gameplay.
    /// Plays the starting sequence index; as set in the scene or in the editor.
    /// </summary>
    public void StartGameplay(SequenceData a_seqData)
    {
        if (!m_isInitialized)
        {
            Utilities.AssertError("Gameplay manager not initialized");
        }
        
        m_gameplayActive = true;
        m_firstSequence = true;
        Debug.Log("Starting from sequence : " + m_StartSequence);
        // Always starts from m_StartSequence; the sequence data is passed to that sequence.
        StartSequence(m_StartSequence, a_seqData);
    }

	public void EndGameplay()
	{
		m_gameplayActive = false;
		
		if( m_currentSequence != null )
		{
		    m_currentSequence.m_Sequence.SequenceForceEnd();
		    m_currentSequence.m_Sequence.m_isActive = false;
            if (sequenceListener != null)
            {
                sequenceListener(m_currentSequence.m_SequenceId, GameplaySequenceChangeType.ForceEnd);
            }
		}
	}

    /// <summary>
    /// Starts the sequence.
    /// </summary>
    /// <param name="a_sequenceId">A_sequence id.</param>
    /// <returns></returns>
    bool StartSequence(int a_sequenceId, SequenceData a_seqData = null)
    {
        return StartSequence(getSequenceById(a_sequenceId), a_seqData);
    }

    /// <summary>
    /// Starts the sequence.
    /// </summary>
    /// <param name="a_sequence">A_sequence.</param>
    /// <returns></returns>
    bool StartSequence(Sequence a_sequence, SequenceData a_seqData = null)
    {
        StartCoroutine(HandleStartSequence(a_sequence, a_seqData));
        return true;
    }

    /// <summary>
    /// The order matters: the sequence is set current and activated, its optional start delay
    /// passes, then it is initialized, marked active and reported, and started before the
    /// checkpoint is captured, so the saved data reflects its starting state.
    /// </summary>
    IEnumerator HandleStartSequence(Sequence a_sequence, SequenceData a_seqData = null)
    {
        m_currentSequence = a_sequence;

        // An unknown sequence ID leaves the current sequence null and nothing is started.
        if (m_currentSequence != null)
        {
            if (!m_currentSequence.m_Sequence.active)
            {
                m_currentSequence.m_Sequence.active = true;
            }

            if (m_currentSequence.m_Sequence.m_fadeAtStart)
            {
                GameManager.fadeManager.StartFade(FadeType.FadeOut);
            }

            float delayTime = m_currentSequence.m_Sequence.m_startWaitTime;

            if (delayTime != 0)
            {
                yield return new WaitForSeconds(delayTime);

                if (!m_gameplayActive)
                {
                    yield break;
                }
            }

            m_currentSequence.m_Sequence.SequenceInitialize(this);
            m_currentSequence.m_Sequence.m_isActive = true;
            if (sequenceListener != null)
            {
                sequenceListener(m_currentSequence.m_SequenceId, GameplaySequenceChangeType.Start);
            }
            m_currentSequence.m_Sequence.SequenceStart(a_seqData);

            // A sequence that reported its result inside SequenceStart has ended (and the next one
            // may already be current), so nothing more is done for it.
            if (!a_sequence.m_Sequence.m_isActive)
            {
                yield break;
            }

            if (m_currentSequence.m_Sequence.m_isCheckpoint)
            {
                m_checkpointSequence = m_currentSequence;
                // Checkpoint data is captured from the level manager at the moment the sequence
                // starts.
                m_checkpointSequence.m_savedData = GameManager.levelManager.getSaveData();
                GameManager.guiManager.ShowCheckpointInfo();
                Debug.Log("Saved Data : " + m_checkpointSequence.m_savedData.m_seqData.GetData("playerpos"));

                Debug.Log("Check point stored");
            }

            // Saveable sequences write the game save each time they start, including on restart.
            if (m_currentSequence.m_Sequence.m_isSaveable)
            {
                GameManager.saveManager.SaveGameSaveData();
            }
        }

        m_firstSequence = false;
    }

    /// <summary>
    /// Ends the current sequence.
    /// </summary>
    /// <returns></returns>
    bool EndCurrentSequence()
    {
        if (m_currentSequence != null )
        {
            if (m_currentSequence.m_Sequence.m_fadeAtEnd)
            {
                GameManager.fadeManager.StartFade(FadeType.FadeIn);
            }
            // SequenceEnd runs before SequenceDestroy, and the listener is told only after both.
            m_currentSequence.m_Sequence.SequenceEnd();
            m_currentSequence.m_Sequence.SequenceDestroy();
            m_currentSequence.m_Sequence.m_isActive = false;

            if (sequenceListener != null)
            {
                sequenceListener(m_currentSequence.m_SequenceId, GameplaySequenceChangeType.End);
            }
            // The sequence object is destroyed last, after the listener has been notified.
            if (m_currentSequence.m_Sequence.m_deleteSequenceScriptOnEnd)
            {
                Destroy(m_currentSequence.m_SequenceObj);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pushes the current sequence.
    /// </summary>
    /// <returns></returns>
    bool PushCurrentSequence()
    {
        if (m_currentSequence != null)
        {
            // Only one branch level is kept; pushing again replaces the stored sequence.
            m_branchPushedSequence = m_currentSequence;
            m_currentSequence.m_Sequence.SequenceBranched();
            m_currentSequence.m_Sequence.m_isActive = false;
            if (sequenceListener != null)
            {
                sequenceListener(m_currentSequence.m_SequenceId, GameplaySequenceChangeType.Push);
            }
            m_isCurrentSequenceBranched = true;
            return true;
        }

        return false;
    }
    /// <summary>
    /// Pops the current sequence.
    /// </summary>
    /// <returns></returns>
    bool PopCurrentSequence()
    {
        // Pop does nothing unless a push happened, and it resumes the pushed sequence instead of
        // restarting it.
        if (m_isCurrentSequenceBranched)
        {
            m_currentSequence = m_branchPushedSequence;
            m_currentSequence.m_Sequence.SequenceBranchResumed();
            m_currentSequence.m_Sequence.m_isActive = true;
            if (sequenceListener != null)
            {
                sequenceListener(m_currentSequence.m_SequenceId, GameplaySequenceChangeType.Pop);
            }
            m_isCurrentSequenceBranched = false;
            m_branchPushedSequence = null;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Restarts from last checkpoint.
    /// </summary>
    public void RestartFromLastCheckpoint()
    {
        // The current sequence is ended even when no checkpoint exists, in which case nothing
        // restarts.
        EndCurrentSequence();
        if (m_checkpointSequence != null)
        {
            StartSequence(m_checkpointSequence);
        }
    }
    #region public sequence control methods
    public void SequenceResult(bool a_result)
    {
        // With no explicit target, the next sequence is the current ID plus one; from 3 it goes to
        // 4.
        SequenceResult(a_result, m_currentSequence.m_SequenceId + 1);
    }

    public void SequenceResult(bool a_result, int a_nextSequenceId)
    {
        StartCoroutine(HandleSequenceResult(a_result, a_nextSequenceId));
    }

    private IEnumerator HandleSequenceResult(bool a_result, int a_nextSequenceId)
    {
        // A failed result ends both the sequence and the level, with no retry.
        if (!a_result)
        {
            Utilities.Assert("Sequence failed");
            EndCurrentSequence();
            m_lvlManager.EndLevel();
        }
        else
        {
            EndCurrentSequence();

            // After ending, m_currentSequence still refers to the finished sequence, so its end
            // wait time and level-end flag decide what follows.
            float delayTime = m_currentSequence.m_Sequence.m_endWaitTime;

            if (delayTime != 0)
            {

                yield return new WaitForSeconds(delayTime);

                if (!m_gameplayActive)
                {
                    yield break;
                }
            }

                if (!m_currentSequence.m_Sequence.m_isLevelEndSequence)
                {
                    // A finished branch returns to the pushed sequence and ignores the requested
                    // next ID.
                    if (m_isCurrentSequenceBranched)
                    {
                        PopCurrentSequence();
                    }
                    else
                    {
                        StartSequence(a_nextSequenceId);
                    }
                }
                else
                {
                    m_lvlManager.ExitLevel();
                }
        }
    }

    /// <summary>
    /// Sequences the branch.
    /// </summary>
    /// <param name="a_branchSequence">A_branch sequence.</param>
    public void SequenceBranch(int a_branchSequence)
    {
        // Push must come first so the branched sequence can be resumed when the branch finishes.
        PushCurrentSequence();
        StartSequence(a_branchSequence);
    }
    #endregion

    public void ResaveCheckpointData()
    {
        // Data is stored again only when the current sequence is itself a checkpoint; otherwise
        // the old checkpoint stays.
        if (m_currentSequence.m_Sequence.m_isCheckpoint)
        {
            m_checkpointSequence = m_currentSequence;
            m_checkpointSequence.m_savedData = GameManager.levelManager.getSaveData();
            Debug.Log("Check point stored");
        }
    }

    /// <summary>
    /// Determines whether this instance can pause.
    /// </summary>
    /// <returns><c>true</c> if this instance can pause; otherwise, <c>false</c>.</returns>
    public bool CanPause()
    {
        return true;
    }

    /// <summary>
    /// Sends the message to sequence.
    /// </summary>
    /// <param name="a_SequenceID">A_ sequence ID.</param>
    /// <param name="a_message">A_message.</param>
    /// <param name="a_params">A_params.</param>
    public void SendMessageToSequence(int a_SequenceID, string a_message, object a_params)
    {
        foreach (Sequence seq in m_Sequences)
        {
            if (seq.m_SequenceId == a_SequenceID)
            {
                if (seq.m_Sequence != null)
                {
                    seq.m_Sequence.SendMessage(a_message, a_params, SendMessageOptions.DontRequireReceiver);
                }
                // Only the first sequence with a matching ID receives the message.
                break;
            }
        }
    }

    /// <summary>
    /// Gets the sequence by id.
    /// </summary>
    /// <param name="a_id">A_id.</param>
    /// <returns></returns>
    Sequence getSequenceById(int a_id)
    {
        foreach (Sequence seq in m_Sequences)
        {
            if (seq.m_SequenceId == a_id)
            {
                return seq;
            }
        }
        return null;
    }

    /// <summary>
    /// Deactivates all sequence scripts.
    /// </summary>
    void DeactivateSequenceScripts()
    {
        foreach (Sequence seq in m_Sequences)
        {
            if (seq.m_Sequence != null && !seq.m_Sequence.m_isEnabledAtStart)
            {
                seq.m_Sequence.active = false;
            }
        }
    }

    /// <summary>
    /// Gets the save data.
    /// </summary>
    /// <returns></returns>
    public SequenceData getSaveData()
    {
        if (m_currentSequence.m_Sequence!=null)
            return m_currentSequence.m_Sequence.getSaveData();
        // Without a sequence script, an empty SequenceData is returned.
        return (new SequenceData());
    }
    
    /// <summary>
    /// Sets the load data.
    /// </summary>
    /// <param name="a_loadData">A_load data.</param>
    /// <returns></returns>
    public bool setLoadData(LevelData a_loadData)
    {
        return true;
    }
}
