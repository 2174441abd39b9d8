using UnityEngine;

/// <summary>
/// Shows a comic panel with every sound effect muted from the start. Unlike Seq12, it reports
/// nothing on start. The sequence ends only when the panel finishes, and OnComicPanelEnd passes
/// true through TriggerSequenceEnd to the gameplay manager.
/// </summary>
public class Lvl6_4_Seq2 : ComicPanelSequence
{
    float timeToWait = 0;
    bool movieStarted = false;
    bool isEnd = false;
    float timeBeforeMovie = 5;
	
	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);
		// Muting after base.SequenceStart silences level sound effects while the panel is on
		// screen.
		GameManager.levelManager.soundManager.SFX_MuteAll();
	}
		
	protected override void OnComicPanelLoad()
	{
		base.OnComicPanelLoad();
	}
	
	
	public override void SequenceEnd()
	{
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
        // Passes the caller's result through instead of always reporting success.
        m_gmpyManager.SequenceResult(result);
    }
		
	protected override void OnComicPanelEvent(int a_eventId)
    {
		
	}

	protected override void OnComicPanelEnd()
    {
        TriggerSequenceEnd(true);
    }
}
