/*
 * Comic-panel cutscene stage. On start it disables player input and the GUI and mutes all sound
 * effects. When the panel loads it stops the stealth music and plays its own audio source. When
 * the panel ends it reports a successful result to m_gmpyManager.
 */
using UnityEngine;

// comicPanelCutscene Sequence
public class Lvl6_3_Seq1 : ComicPanelSequence
{
	bool movieStarted = false;
	bool isEnd = false;

	public string _movieName = string.Empty;
	float timeToWait = 200;
	float timeBeforeMovie = 10;
	
	public AudioSource comicpannelAudio;

	#region Overriden Methods

	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);
		GameManager.inputManager.Enabled = false;	// disable op.1 Manager Input
		GameManager.guiManager.Enabled = false;
		GameManager.levelManager.soundManager.SFX_MuteAll();
		
	}
	
	protected override void OnComicPanelLoad()
	{
		base.OnComicPanelLoad();
		// DontRequireReceiver stops SendMessage from logging an error when no component on the
		// level manager handles StopStealthBGM.
		GameManager.levelManager.SendMessage("StopStealthBGM", SendMessageOptions.DontRequireReceiver);
		comicpannelAudio.Play();
	}

	public override void SequenceEnd()
	{
		Debug.Log("Sequence 1 End");
		base.SequenceEnd();
	}

	public override void SequencePause()
	{
		
	}

	public override void SequenceResume()
	{
		
	}

	public override void SequenceStartFromScratch(UnityEngine.Object a_gameData)
	{
		
	}

	public override void TriggerSequenceEnd(bool result)
	{
		// Passes the caller's result straight to m_gmpyManager.
		m_gmpyManager.SequenceResult(result);
	}

	#endregion

	#region Comic Panel's Event Handling

	protected override void OnComicPanelEvent(int a_eventId)
	{
	}
	#endregion

	protected override void OnComicPanelEnd ()
	{
		Debug.Log("Level 3 Comic Panel 1 end");
		// The panel finishing always counts as success.
		m_gmpyManager.SequenceResult(true);
	}
}
