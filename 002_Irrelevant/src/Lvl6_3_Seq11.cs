/*
 * Comic-panel cutscene stage. When the panel loads it stops the stealth music and mixes its own
 * audio into the background track through the sound manager. The panel ending reports success to
 * m_gmpyManager, and ending the stage shows a black screen through the fade manager.
 */
using UnityEngine;

// comicPanelCutscene Sequence
public class Lvl6_3_Seq11 : ComicPanelSequence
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
		
	}
	
	protected override void OnComicPanelLoad()
	{
		base.OnComicPanelLoad();
		
		GameManager.levelManager.SendMessage("StopStealthBGM", SendMessageOptions.DontRequireReceiver);
		// The audio is mixed in through the sound manager rather than played directly, unlike the
		// other comic-panel stage.
		GameManager.levelManager.soundManager.BG_MixInTrack(comicpannelAudio);
	}

	public override void SequenceEnd()
	{
		// Show black screen
		GameManager.fadeManager.ShowBlackScreen();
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
		m_gmpyManager.SequenceResult(true);
	}
}
