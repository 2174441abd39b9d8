/*
 * Drives level background music through three chase loops and a beam-walk loop, loading each clip
 * from the level's asset bundle when its Play method runs. Beam walk is a detour:
 * HandleBeamWalkStart records which chase was playing along with a playback time, and BeamWalkEnd
 * uses that record to go back. Every handler waits for LoadAudio and resourceLoad, then mixes its
 * source in through the sound manager and sets m_state.
 */
using UnityEngine;
using System.Collections;

public enum BGState_L5 { None, Chasing1, Chasing2, Chasing3, BeamWalk, Count };
public class BGMManager_L5 : MonoBehaviour
{
    public string ChasingLoop1Path;
    public string BeamWalkPath;
    public string ChasingLoop2Path;
    public string ChasingLoop3Path;

    public string ChasingLoop1Name;
    public string BeamWalkName;
    public string ChasingLoop2Name;
    public string ChasingLoop3Name;

    public bool m_loadOnStart = false;

    private bool m_audioLoaded = false;

    public AudioSource m_ChasingLoop1;
    public AudioSource m_ChasingLoop2;
    public AudioSource m_ChasingLoop3;
    public AudioSource m_BeamWalkLoop;

    private float timeAtPause = 0;

    HypeSoundManager soundManager;

    private BGState_L5 m_state = BGState_L5.None;
    private BGState_L5 m_prevState = BGState_L5.None;
    private BGPlayState m_playState;

    private float sampleRate = 48000;
    private float error = .03f;

    void Start()
    {
        soundManager = (GameManager.levelManager as GameLevel).soundManager;

        // The Path fields take the Name values, and only the Path fields reach the loader.
        ChasingLoop1Path = ChasingLoop1Name;
        BeamWalkPath = BeamWalkName;
        ChasingLoop2Path = ChasingLoop2Name;
        ChasingLoop3Path = ChasingLoop3Name;
       


    }

    /// <summary>
    /// offset is a start position in seconds; the default of 0 plays from the beginning.
    /// </summary>
    public void PlayChasing1(float offset = 0)
    {
        if (m_state == BGState_L5.Chasing1) return;
        StartCoroutine(HandlePlayChasing1(offset));
    }

    IEnumerator HandlePlayChasing1(float offset)
    {
        yield return StartCoroutine(LoadAudio(BGState_L5.Chasing1));
        // Set after the load, once the fresh clip is on the source. Example: resuming with offset
        // 37.5 starts Chasing1 37.5 s in.
        m_ChasingLoop1.time = offset;
        soundManager.BG_MixInTrack(m_ChasingLoop1);
        m_state = BGState_L5.Chasing1;
        m_playState = BGPlayState.Playing;


    }

    /// <summary>
    /// Fades out the background through the sound manager from any state other than None, then sets
    /// None so that any Play call is accepted next.
    /// </summary>
    public void StopChasing1()
    {
        if (m_state == BGState_L5.None) return;
        soundManager.BG_Fade(FadeType.FadeOut);
        m_state = BGState_L5.None;

    }

    public void BeamWalkStart()
    {
        if (m_state == BGState_L5.BeamWalk) return;
        StartCoroutine(HandleBeamWalkStart());
    }

    IEnumerator HandleBeamWalkStart()
    {
        yield return StartCoroutine(LoadAudio(BGState_L5.BeamWalk));
        soundManager.BG_MixInTrack(m_BeamWalkLoop);
        // Recorded after the load and mix-in; a previous state of Chasing1 stores Chasing1's time,
        // and any other state stores Chasing2's time.
        m_prevState = m_state;
        // A Chasing1 previous state saves Chasing1's time. Any other state saves Chasing2's time.
        if (m_prevState == BGState_L5.Chasing1)
        {
            timeAtPause = m_ChasingLoop1.time;
        }
        else
        {
            timeAtPause = m_ChasingLoop2.time;
        }
       
        m_state = BGState_L5.BeamWalk;
        m_playState = BGPlayState.Playing;

    }

    public void BeamWalkEnd()
    {
        if (m_state != BGState_L5.BeamWalk) return;

        // Only Chasing1 resumes at the saved time; Chasing2 and Chasing3 are played without an
        // offset. A previous state of None or BeamWalk plays nothing and leaves m_state at
        // BeamWalk.
        if (m_prevState == BGState_L5.Chasing1)
        {
            PlayChasing1(timeAtPause);
        }
        else if (m_prevState == BGState_L5.Chasing2)
        {
            PlayChasing2();
        }
        else if (m_prevState == BGState_L5.Chasing3)
        {
            PlayChasing3();
        }
    }

    public void PlayChasing2()
    {
        if (m_state == BGState_L5.Chasing2) return;
        StartCoroutine(HandlePlayChasing2());
    }

    IEnumerator HandlePlayChasing2()
    {
        yield return StartCoroutine(LoadAudio(BGState_L5.Chasing2));
        soundManager.BG_MixInTrack(m_ChasingLoop2);
        m_state = BGState_L5.Chasing2;
        m_playState = BGPlayState.Playing;


    }

    public void PlayChasing3()
    {
        if (m_state == BGState_L5.Chasing3) return;
        StartCoroutine(HandlePlayChasing3());
    }

    IEnumerator HandlePlayChasing3()
    {
        yield return StartCoroutine(LoadAudio(BGState_L5.Chasing3));
        soundManager.BG_MixInTrack(m_ChasingLoop3);
        m_state = BGState_L5.Chasing3;
        m_playState = BGPlayState.Playing;
    }

    IEnumerator LoadAudio(BGState_L5 state)
    {
        switch (state)
        {
            case BGState_L5.Chasing1:
                yield return StartCoroutine(resourceLoad(ChasingLoop1Path, m_ChasingLoop1));
                break;

            case BGState_L5.Chasing2:
                yield return StartCoroutine(resourceLoad(ChasingLoop2Path, m_ChasingLoop2));
                break;

            case BGState_L5.Chasing3:
                yield return StartCoroutine(resourceLoad(ChasingLoop3Path, m_ChasingLoop3));
                break;
            case BGState_L5.BeamWalk:
                yield return StartCoroutine(resourceLoad(BeamWalkPath, m_BeamWalkLoop));
                break;
        }
    }

    /// <summary>
    /// Each call fetches the bundle, copies the named clip with Instantiate, puts the copy on the
    /// source and unloads the bundle with false so the copy stays usable.
    /// </summary>
    IEnumerator resourceLoad(string path, AudioSource source)
    {
        string currentLevelDataBundleName = GameManager.gameManager.CurrentLevel.BGAssetBundleName;

        WWW assetBundleWWW = WWW.LoadFromCacheOrDownload (LoadingProgress.m_savePath + currentLevelDataBundleName, GameManager.gameManager.m_appVersion);
        yield return assetBundleWWW;

        AssetBundle audioBundle = assetBundleWWW.assetBundle;

        assetBundleWWW.Dispose ();
        assetBundleWWW = null;

        AudioClip clip = (AudioClip)Instantiate (audioBundle.Load (path));
        source.clip = clip;
        audioBundle.Unload (false);
        yield return 1;
    }


    /// <summary>
    /// Only a Chasing3 request frees anything: it drops Chasing1's clip and clears the asset bundle
    /// cache. Any other state does nothing.
    /// </summary>
    private void UnloadAudio(BGState_L5 state)
    {
        switch (state)
        {
            case BGState_L5.Chasing3:
                if (m_ChasingLoop1.clip != null)
                    m_ChasingLoop1.clip = null;
                Caching.CleanCache();
                break;
        }
    }
}
