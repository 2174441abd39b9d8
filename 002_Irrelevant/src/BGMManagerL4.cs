/*
 * Switches level background music between five loops as the level advances, loading each clip from
 * the level's asset bundle whenever its Play method is called. Each public Play call checks
 * m_state, then starts a handler that waits for LoadAudio, which dispatches to resourceLoad with
 * that state's path and source. Only then is the source mixed in and the state recorded. The later
 * stages also drop the clips of earlier stages through UnloadAudio and clear the asset bundle
 * cache.
 */
using UnityEngine;
using System.Collections;

public enum BGState_L4 { None, Driving1, Chasing1, Driving2, Chasing2, Chasing3, Count };

public class BGMManager_L4 : MonoBehaviour
{
    HypeSoundManager soundManager;

    public string DrivingLoop1Path;
    public string ChasingLoop1Path;
    public string DrivingLoop2Path;
    public string ChasingLoop2Path;
    public string ChasingLoop3Path;

    public string DrivingLoop1Name;
    public string ChasingLoop1Name;
    public string DrivingLoop2Name;
    public string ChasingLoop2Name;
    public string ChasingLoop3Name;

    public AudioSource m_DrivingLoop1;
    public AudioSource m_ChasingLoop1;
    public AudioSource m_DrivingLoop2;
    public AudioSource m_ChasingLoop2;
    public AudioSource m_ChasingLoop3;

    private BGState_L4 m_state = BGState_L4.None;
    private BGPlayState m_playState;

    void Start()
    {
        soundManager = (GameManager.levelManager as GameLevel).soundManager;

        // Overwrites the Path fields with the Name fields, so the loaders use the Name values set
        // in the inspector.
        DrivingLoop1Path = DrivingLoop1Name;
        ChasingLoop1Path = ChasingLoop1Name;
        DrivingLoop2Path = DrivingLoop2Name;
        ChasingLoop2Path = ChasingLoop2Name;
        ChasingLoop3Path = ChasingLoop3Name;

    }

    /// <summary>
    /// m_state is set only after the load finishes, so this guard skips a repeat request only once
    /// the earlier one has completed.
    /// </summary>
    public void PlayDriving1()
    {
        if (m_state == BGState_L4.Driving1) return;
        StartCoroutine(HandlePlayDriving1());
    }

    IEnumerator HandlePlayDriving1()
    {
        // Waiting on the nested coroutine puts the clip on the source before the source is mixed
        // in.
        yield return StartCoroutine(LoadAudio(BGState_L4.Driving1));
        soundManager.BG_MixInTrack(m_DrivingLoop1);
        m_state = BGState_L4.Driving1;
        m_playState = BGPlayState.Playing;

        yield return 1;
    }

    public void PlayChasing1()
    {
        if (m_state == BGState_L4.Chasing1) return;
        StartCoroutine(HandlePlayChasing1());
    }

    IEnumerator HandlePlayChasing1()
    {
        yield return StartCoroutine(LoadAudio(BGState_L4.Chasing1));
        soundManager.BG_MixInTrack(m_ChasingLoop1);
        m_state = BGState_L4.Chasing1;
        m_playState = BGPlayState.Playing;

        yield return 1;
    }

    public void PlayDriving2()
    {
        if (m_state == BGState_L4.Driving2) return;
        StartCoroutine(HandlePlayDriving2());
    }

    IEnumerator HandlePlayDriving2()
    {
        yield return StartCoroutine(LoadAudio(BGState_L4.Driving2));
        // Drops Driving1's clip; this runs after the load, so the cache is cleared only once the
        // new clip is in memory.
        UnloadAudio(BGState_L4.Driving2);
        soundManager.BG_MixInTrack(m_DrivingLoop2);
        m_state = BGState_L4.Driving2;
        m_playState = BGPlayState.Playing;

        yield return 1;
    }

    public void PlayChasing2()
    {
        if (m_state == BGState_L4.Chasing2) return;
        StartCoroutine(HandlePlayChasing2());
    }

    IEnumerator HandlePlayChasing2()
    {
        yield return StartCoroutine(LoadAudio(BGState_L4.Chasing2));
        UnloadAudio(BGState_L4.Chasing2);
        soundManager.BG_MixInTrack(m_ChasingLoop2);
        m_state = BGState_L4.Chasing2;
        m_playState = BGPlayState.Playing;

        yield return 1;
    }

    public void PlayChasing3()
    {
        if (m_state == BGState_L4.Chasing3) return;
        StartCoroutine(HandlePlayChasing3());
    }

    IEnumerator HandlePlayChasing3()
    {
        yield return StartCoroutine(LoadAudio(BGState_L4.Chasing3));
        UnloadAudio(BGState_L4.Chasing3);
        soundManager.BG_MixInTrack(m_ChasingLoop3);
        // Set after mixing in, so Chasing3 plays through once and then stops.
        m_ChasingLoop3.loop = false;
        m_state = BGState_L4.Chasing3;
        m_playState = BGPlayState.Playing;

        yield return 1;
    }

    /// <summary>
    /// Resets only the state, so the next Play call for the track that was playing is no longer
    /// skipped; audio is left as it is.
    /// </summary>
    public void OnComicPanelAudio()
    {
		m_state = BGState_L4.None;
    }

    IEnumerator LoadAudio(BGState_L4 state)
    {
        switch (state)
        {
            case BGState_L4.Driving1:
                yield return StartCoroutine(resourceLoad(DrivingLoop1Path, m_DrivingLoop1));
                break;

            case BGState_L4.Chasing1:
                yield return StartCoroutine(resourceLoad(ChasingLoop1Path, m_ChasingLoop1));
                break;

            case BGState_L4.Driving2:
                yield return StartCoroutine(resourceLoad(DrivingLoop2Path, m_DrivingLoop2));
                break;

            case BGState_L4.Chasing2:
                yield return StartCoroutine(resourceLoad(ChasingLoop2Path, m_ChasingLoop2));
                break;

            case BGState_L4.Chasing3:
                yield return StartCoroutine(resourceLoad(ChasingLoop3Path, m_ChasingLoop3));
                break;
        }
    }

    /// <summary>
    /// Loads the whole bundle, copies the named asset with Instantiate, puts the copy on the source
    /// and unloads the bundle with false so the copy stays usable. Each call repeats the
    /// cache-or-download step, even for a clip that was loaded before.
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
    /// Each later stage clears the clips of the stages before it: Driving2 clears Driving1;
    /// Chasing2 clears Driving1 and Chasing1; Chasing3 clears those two and Driving2. Driving1 and
    /// Chasing1 clear nothing. Every call then clears the asset bundle cache.
    /// </summary>
    private void UnloadAudio(BGState_L4 state)
    {
        switch (state)
        {
            case BGState_L4.Driving1:
                break;
            case BGState_L4.Chasing1:
                break;
            case BGState_L4.Driving2:
                if (m_DrivingLoop1.clip != null)
                    m_DrivingLoop1.clip = null;
                break;

            case BGState_L4.Chasing2:
                if (m_DrivingLoop1.clip != null)
                    m_DrivingLoop1.clip = null;
                if (m_ChasingLoop1.clip != null)
                    m_ChasingLoop1.clip = null;
                break;
            case BGState_L4.Chasing3:
                if (m_DrivingLoop1.clip != null)
                    m_DrivingLoop1.clip = null;
                if (m_ChasingLoop1.clip != null)
                    m_ChasingLoop1.clip = null;
                if (m_DrivingLoop2.clip != null)
                    m_DrivingLoop2.clip = null;
                break;
        }
        Caching.CleanCache();
    }
}
