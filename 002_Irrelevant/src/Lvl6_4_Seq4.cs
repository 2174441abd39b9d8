/*
 * Plays a comic panel between stages. Starting it mutes all sound effects and turns off input and
 * GUI. Loading the panel mixes in its own non-looping audio track and notifies the level manager.
 * When the panel ends, input and GUI are turned back on and success is reported.
 */
using UnityEngine;

public class Lvl6_4_Seq4 : ComicPanelSequence
{
    bool movieStarted;
    bool isEnd;
    public AudioSource ComicPannelAudio;
    float timeToWait = 200.0f;
    float timeBeforeMovie = 10.0f;
    private HypeSoundManager soundManager;

    // --

    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);

        // OnComicPanelLoad reads this field, so it must run after SequenceStart.
        soundManager = GameManager.levelManager.soundManager;
        soundManager.SFX_MuteAll();

        // disable car controls
        GameManager.inputManager.Enabled = false;
        GameManager.guiManager.Enabled = false;
    }

    protected override void OnComicPanelLoad()
    {
        base.OnComicPanelLoad();

        soundManager.BG_MixInTrack(ComicPannelAudio);
        ComicPannelAudio.loop = false;
        GameManager.levelManager.SendMessage("OnComicPanelAudio", SendMessageOptions.DontRequireReceiver);

    }

    //-
    public override void SequenceEnd()
    {
        base.SequenceEnd();
    }

    //-
    public override void SequencePause()
    {
    }

    //-
    public override void SequenceResume()
    {
    }

    //-
    public override void SequenceStartFromScratch(Object a_gameData)
    {
    }

	//-
	public override void TriggerSequenceEnd(bool result)
	{
        GameManager.inputManager.Enabled = true;
        GameManager.guiManager.Enabled = true;

        m_gmpyManager.SequenceResult(result);
	}

    //-
    protected override void OnComicPanelEvent(int a_eventId)
    {
    }

    //-
    protected override void OnComicPanelEnd()
    {
        // Ending the panel always counts as success.
        TriggerSequenceEnd(true);
    }
}
