/// <summary>
/// Opens the level without player control: it turns off input and the GUI, then reports success at
/// once, so the sequence manager moves straight to the next sequence. The remaining overrides do
/// nothing.
/// </summary>
public class Lvl6_4_Seq1 : GameplaySequence
{
	
	public override void SequenceStart(SequenceData a_seqData)
	{
		base.SequenceStart(a_seqData);
		GameManager.inputManager.Enabled = false;
		GameManager.guiManager.Enabled = false;
		m_gmpyManager.SequenceResult(true);
	}
	
	
	public override void SequenceEnd()
	{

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
	}
	
}
