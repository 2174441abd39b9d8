/*
 * Comic-panel step that locks player input and the GUI while its panels play, mixes its assigned
 * audio into the level's background track once the panels load, and reports success to the
 * gameplay manager when the panels finish. Ending the step also puts up a black screen.
 */
using UnityEngine;

public class Lvl6_5_Seq11 : ComicPanelSequence
{

    bool movieStarted = false;
    bool isEnd = false;


    float timeToWait = 200;
    float timeBeforeMovie = 10;
    public AudioSource m_comicPanelAudio;

    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);
        // Nothing in this class switches input or the GUI back on, so a later step has to
        // re-enable them.
        GameManager.inputManager.Enabled = false;
        GameManager.guiManager.Enabled = false;

    }

    protected override void OnComicPanelLoad()
    {
        base.OnComicPanelLoad();
        GameManager.levelManager.soundManager.BG_MixInTrack(m_comicPanelAudio);
    }

    public override void SequenceEnd()
    {
        base.SequenceEnd();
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

        m_gmpyManager.SequenceResult(result);
    }

    protected override void OnComicPanelEvent(int a_eventId)
    {
    }

    protected override void OnComicPanelEnd()
    {
        // This is the only call in this class that reports a result, and it always reports
        // success.
        TriggerSequenceEnd(true);
    }

}
