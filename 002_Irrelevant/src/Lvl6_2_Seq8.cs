/*
 * Plays a comic panel at the close of a mission. When the panel loads, it sends StopStealthBGM to
 * the level manager and plays a clip on this object as background sound. When the panel finishes,
 * it reports success to the gameplay manager. Ending the sequence runs the base end first and then
 * shows a black screen.
 */
using UnityEngine;
using System.Collections;

public class Lvl6_2_Seq8 : ComicPanelSequence {

	public AudioSource ComicPannelAudio;
	public AudioClip comicPanelAudioClip;
	public float m_endWait = 2f;
	
    public override void SequenceStart(SequenceData a_seqData)
    {        
		base.SequenceStart(a_seqData);
    }
    protected override void OnComicPanelLoad()
    {
		base.OnComicPanelLoad();
		GameManager.levelManager.SendMessage("StopStealthBGM", SendMessageOptions.DontRequireReceiver);
		HypeSoundManager.PlayAndDestroy(comicPanelAudioClip, transform, SoundType.BG, true);
		// force play of the sfx
    }

    public override void SequenceEnd()
    {
		base.SequenceEnd();
		
		GameManager.fadeManager.ShowBlackScreen();
    }

    public override void SequencePause() { }

    public override void SequenceResume() { }

    public override void SequenceStartFromScratch(Object a_gameData) { }

    public override void TriggerSequenceEnd(bool result) { }
	
	IEnumerator EndInTime(float time) {
        yield return new WaitForSeconds(time);
        GameManager.levelManager.SendMessage("OnTimerOver", SendMessageOptions.DontRequireReceiver);
    }
	
	
	protected override void OnComicPanelEvent(int a_eventId) { }

    protected override void OnComicPanelEnd()
    {
		m_gmpyManager.SequenceResult(true);
    }
	
	void putBlackScreen()
	{
	    // Builds a camera that renders no layers and clears to solid black; depth 95 draws it over
	    // cameras of lower depth.
	    GameObject oGo = new GameObject("DeathBlack");
		oGo.transform.parent = transform;
		Camera oCam = oGo.AddComponent<Camera>();
		oCam.depth = 95f;
		oCam.cullingMask = 0;
		oCam.clearFlags = CameraClearFlags.SolidColor;
		oCam.backgroundColor = Color.black;
	}

}
