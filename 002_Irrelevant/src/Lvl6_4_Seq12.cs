/*
 * Shows a comic panel, but SequenceStart disables input and GUI and reports success at once.
 * TriggerSequenceEnd reports success whatever its argument. OnComicPanelEnd calls it, so a panel
 * that runs to its end reports success a second time.
 */
using UnityEngine;

public class Lvl6_4_Seq12 : ComicPanelSequence
{	
    bool movieStarted = false;
    bool isEnd = false;		
	float timeToWait = 200;
	
    float timeBeforeMovie = 10;
	
	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);
		GameManager.inputManager.Enabled = false;
		GameManager.guiManager.Enabled = false;
		m_gmpyManager.SequenceResult(true);
	}
	
	
	public override void SequenceEnd()
	{
		// Delegates to ComicPanelSequence so the base panel cleanup still runs.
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
		m_gmpyManager.SequenceResult(true);
	}
		
	protected override void OnComicPanelEvent(int a_eventId)
    {

	}

	protected override void OnComicPanelEnd()
    {
		TriggerSequenceEnd(true);
    }
}
