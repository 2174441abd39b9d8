/*
 * Comic-panel step that disables input and the GUI, starts ComicPannelAudio once the base
 * panel-load handler has run, and reports success to the gameplay manager when the panels end. Its
 * end only calls the base end, so input and the GUI stay off for whatever step follows.
 */
using UnityEngine;

public class Lvl6_6_Seq1 : ComicPanelSequence
{

    bool movieStarted = false;
    bool isEnd = false;


    float timeToWait = 200;
    float timeBeforeMovie = 10;

    public AudioSource ComicPannelAudio;

    public override void SequenceStart(SequenceData a_seqData)
    {
        base.SequenceStart(a_seqData);
        GameManager.inputManager.Enabled = false;
        GameManager.guiManager.Enabled = false;

    }

    protected override void OnComicPanelLoad()
    {
        base.OnComicPanelLoad();
        // ComicPannelAudio must be assigned in the inspector, because it is played with no null
        // check.
        ComicPannelAudio.Play();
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
