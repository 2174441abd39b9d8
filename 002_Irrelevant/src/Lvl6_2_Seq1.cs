/*
 * Plays an intro comic panel. Starting the sequence hides the GUI and blocks input. Loading the
 * panel starts its background clip and mutes all sound effects. When the panel ends, the sequence
 * reports success through m_gmpyManager.
 */
using UnityEngine;

/// <summary>
/// This class is for the level's intro comic panel story sequence.
/// </summary>
public class Lvl6_2_Seq1 : ComicPanelSequence 
{
	public	AudioSource ComicPannelAudio;
	public	AudioClip	comicPanelAudioClip;
	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);
		GameManager.guiManager.Enabled = false;
		GameManager.inputManager.Enabled = false;
	}
	
	/// <summary>
	/// Raises the comic panel load event.
	/// </summary>
	protected override void OnComicPanelLoad()
	{
		base.OnComicPanelLoad();
		HypeSoundManager.PlayAndDestroy(comicPanelAudioClip, transform, SoundType.BG, true);
		// Sound effects stay muted after this. Lvl6_2_Seq2 later fades them in and unmutes them.
		GameManager.levelManager.soundManager.SFX_MuteAll();
	}
	
	public override void SequenceEnd()
	{
		base.SequenceEnd();
		ComicPannelAudio.Stop();
		// Destroy on the AudioSource removes only that component, not the GameObject it sits on.
		Destroy(ComicPannelAudio);
		Debug.Log("Sequence1 - Movie End");
	}
	
	public override void SequencePause()
	{}
	public override void SequenceResume()
	{}
	
	public override void SequenceStartFromScratch (Object a_gameData)
	{}
	public override void TriggerSequenceEnd (bool result)
	{}
	protected override void OnComicPanelEvent (int a_eventId)
	{}
	
	protected override void OnComicPanelEnd ()
	{
		Debug.Log("inside OnCominPanelEnd");
		// Success is reported here, when the panel finishes, not in SequenceEnd.
		m_gmpyManager.SequenceResult(true);
	}
}
