/*
 * Shows a comic panel with movement disabled. At start it destroys the listed objects. Panel event
 * 0 plays m_audioClip as background sound at this object's transform, and the end of the panel
 * reports success.
 */
using UnityEngine;
using System.Collections;

public class Lvl6_1_Seq8 : ComicPanelSequence {

    public AudioSource m_comicPanelAudio;
    public AudioClip m_audioClip;
    public GameObject[] m_objectsToDeleteOnStart;

    #region ISequence Members
    public override void SequenceStart(SequenceData a_seqData) {
        base.SequenceStart(a_seqData);
        GameManager.inputManager.setAxisState(GameJoystick.Movement, false);
        
        // The destroy loop runs before the coroutine's first yield, so it takes effect within this
        // call.
        StartCoroutine(DestroyEarlyColliders());
    }

    protected override void OnComicPanelLoad() {
        base.OnComicPanelLoad();
        
    }

    public override void SequenceEnd() {
        base.SequenceEnd();
    }

    public override void SequencePause() {
    }

    public override void SequenceResume() {
    }

    public override void SequenceStartFromScratch(Object a_gameData) {
    }

    /// <summary>
    /// Does nothing, so results come only from the end of the comic panel.
    /// </summary>
    public override void TriggerSequenceEnd(bool result) {
    }

    #endregion

    protected override void OnComicPanelEvent(int a_eventId) {
        if (a_eventId == 0) {
            HypeSoundManager.PlayAndDestroy(m_audioClip, transform, SoundType.BG, true);
        }
    }

    protected override void OnComicPanelEnd() {
        // The second argument, 10, is passed unchanged to the gameplay manager.
        m_gmpyManager.SequenceResult(true, 10);
    }
	
	private IEnumerator DestroyEarlyColliders() {

        int length = m_objectsToDeleteOnStart.Length;

        if (length > 0) {
            for (int i = 0; i < length; i++) {
                Destroy(m_objectsToDeleteOnStart[i]);
            }
        }

        yield return 0;

    }
	
}
