/*
 * Plays a stealth level's background music: stealth tracks picked at random from m_bgClips,
 * looping bag-area and vial-area tracks, and a non-looping caught sound, all loaded from the
 * level's asset bundle. Stealth playback runs as a chain in which LoadRandomTrack starts a clip
 * and fadeAndLoadNewTrack waits out its length, stops it and calls LoadRandomTrack again. Entering
 * an area cancels that chain by name and mixes in the area source. Leaving lets the area clip
 * finish its current pass before the chain restarts. m_state and the two exiting flags tie these
 * paths together.
 */
using UnityEngine;
using System.Collections;

public enum BGState_L3 { None, Stealth, Bag, Vial, Count };

public class BGMManager_L3 : MonoBehaviour
{
    HypeSoundManager soundManager;

    public string[] m_bgClips;

    public string m_bagAreaSound;
    public string m_vialAreaSound;
    public string m_caughtSound;

    public string m_bagAreaSoundName;
    public string m_vialAreaSoundName;
    public string m_caughtSoundName;

    private int currentClip = -1;
    private int numClips;

    public float gapBetweenTracks = 0.0f;

    public AudioSource m_bgSource;

    public AudioSource m_bagAreaSource;
    public AudioSource m_vialAreaSource;
    public AudioSource m_CaughtSource;

    private BGState_L3 m_state = BGState_L3.None;
    private BGPlayState m_playState;

    private float sampleRate = 48000;
    private float error = 0.03f;

    public bool m_loadOnStart = false;
    private bool m_audioLoaded = false;

    private bool exitingBagArea = false;
    private bool exitingVialArea = false;

    /// <summary>
    /// Fixes numClips from m_bgClips, hands the caught source to the sound manager and starts the
    /// one-time load of the area and caught clips.
    /// </summary>
    void Start()
    {
        soundManager = (GameManager.levelManager as GameLevel).soundManager;
        numClips = m_bgClips.Length;

        soundManager.AddControlledBGSource(m_CaughtSource);
        m_CaughtSource.loop = false;

        StartCoroutine(LoadAudio());
    }

    public void PlayStealth()
    {
        if (m_state == BGState_L3.Stealth) return;
        StartCoroutine(LoadRandomTrack());
    }

    /// <summary>
    /// Stops every coroutine on this component, including the track chain and any exit loop;
    /// m_state and the sources are left unchanged.
    /// </summary>
    public void StopStealth()
    {
        if (m_state != BGState_L3.None)
            StopAllCoroutines();
    }

    public void EnterBagArea()
    {
        Debug.Log("Entered Bag Area");
        // Re-entering while the exit loop runs cancels it and turns looping back on, so the area
        // track keeps going.
        if (m_state == BGState_L3.Bag)
        {
            if (exitingBagArea)
            {
                StopCoroutine("exitingBagAreaLoop");
                m_bagAreaSource.loop = true;
                exitingBagArea = false;
            }
            return; // we're already here
        }

        // Cancels the pending stop-and-reload, which would otherwise stop the background and load
        // a stealth track over the area track.
        if (m_state == BGState_L3.Stealth)
            StopCoroutine("fadeAndLoadNewTrack");

        // An unfinished vial exit would load a stealth track once its clip ends, so it is
        // cancelled first.
        if (exitingVialArea)
        {
            StopCoroutine("exitingVialAreaLoop");
            exitingVialArea = false;
        }

        soundManager.BG_MixInTrack(m_bagAreaSource);

        m_state = BGState_L3.Bag;
        m_playState = BGPlayState.Playing;
    }

    /// <summary>
    /// The exit loop is started by name so either Enter method can stop it with
    /// StopCoroutine(string); m_state stays Bag until the next stealth track has loaded.
    /// </summary>
    public void ExitBagArea()
    {
        if (m_state != BGState_L3.Bag) return;

        // play the "leaving bag area" ending, then resume the reg bg track
        StartCoroutine("exitingBagAreaLoop", SendMessageOptions.DontRequireReceiver);
    }

    IEnumerator exitingBagAreaLoop()
    {
        exitingBagArea = true;
        // With looping off, the current pass plays to its end, and polling isPlaying once per
        // frame detects that end.
        m_bagAreaSource.loop = false;
        while (m_bagAreaSource.isPlaying)
        {
            yield return 0;
        }

        m_bagAreaSource.Stop();
        exitingBagArea = false;

        StartCoroutine(LoadRandomTrack());
    }

    public void EnterVialArea()
    {
        Debug.Log("Entering Vial area");
        if (m_state == BGState_L3.Vial)
        {
            if (exitingVialArea)
            {
                StopCoroutine("exitingVialAreaLoop");
                m_vialAreaSource.loop = true;
                exitingVialArea = false;
            }
            return; // we're already here
        }

        // Same cancellations as in EnterBagArea, with the two areas swapped.
        if (m_state == BGState_L3.Stealth)
            StopCoroutine("fadeAndLoadNewTrack");

        if (exitingBagArea)
        {
            StopCoroutine("exitingBagAreaLoop");
            exitingBagArea = false;
        }

        soundManager.BG_MixInTrack(m_vialAreaSource);

        Debug.Log("Playing Vial area");
        m_state = BGState_L3.Vial;
        m_playState = BGPlayState.Playing;
    }

    /// <summary>
    /// Mirrors ExitBagArea: the vial exit loop is started by name so the Enter methods can cancel
    /// it, and m_state stays Vial until the next stealth track loads.
    /// </summary>
    public void ExitVialArea()
    {
        Debug.Log("Exiting Vial area");
        if (m_state != BGState_L3.Vial) return; // not in vial area

        // play the "leaving vial area" ending, then resume the reg bg track
        StartCoroutine("exitingVialAreaLoop", SendMessageOptions.DontRequireReceiver);
    }

    IEnumerator exitingVialAreaLoop()
    {
        exitingVialArea = true;
        m_vialAreaSource.loop = false;
        while (m_vialAreaSource.isPlaying)
        {
            yield return 0;
        }

        m_vialAreaSource.Stop();
        exitingVialArea = false;

        StartCoroutine(LoadRandomTrack());
    }

    /// <summary>
    /// Example: a 120 s clip with gapBetweenTracks 2 is stopped at 120 s; at 122 s its reference is
    /// cleared, unused assets are freed and the next track starts loading.
    /// </summary>
    IEnumerator fadeAndLoadNewTrack(float timeToWait)
    {
        // let the current track finish playing
        yield return new WaitForSeconds(timeToWait - 0.0f);

        soundManager.BG_Stop();

        yield return new WaitForSeconds(gapBetweenTracks);

        Debug.Log("Unloading BG");
        m_bgSource.clip = null;
        Resources.UnloadUnusedAssets();

        StartCoroutine(LoadRandomTrack());
    }


    IEnumerator LoadRandomTrack()
    {
        Debug.Log("Loading new clip");

        int newClip = -1;
        // don't want two same tracks in a row, picking a new one in case we randomized the same thing that was there
        do
        {
            // Integer Random.Range excludes the upper bound. With numClips 3 and currentClip 1, a
            // roll of 1 is retried; with one clip, the only index is accepted at once.
            newClip = Random.Range(0, numClips);
        }
        while (newClip == currentClip && numClips > 1);

        currentClip = newClip;

        string currentLevelDataBundleName = GameManager.gameManager.CurrentLevel.BGAssetBundleName;

        WWW assetBundleWWW = WWW.LoadFromCacheOrDownload (LoadingProgress.m_savePath + currentLevelDataBundleName, GameManager.gameManager.m_appVersion);
        yield return assetBundleWWW;

        AssetBundle soundBundle = assetBundleWWW.assetBundle;

        assetBundleWWW.Dispose ();
        assetBundleWWW = null;

        AudioClip stealthBG = (AudioClip)soundBundle.Load (m_bgClips [currentClip]);
        // Unload(false) frees the bundle but keeps the loaded clip usable.
        soundBundle.Unload (false);

        m_bgSource.clip = stealthBG;

        // Only a start from None replaces the background; later tracks, including the return from
        // an area, are mixed in.
        if (m_state == BGState_L3.None)
            soundManager.BG_ReplaceTrack(m_bgSource);
        else
            soundManager.BG_MixInTrack(m_bgSource);

        m_state = BGState_L3.Stealth;
        m_playState = BGPlayState.Playing;

        // Started by name so the Enter methods can cancel it; the clip's length decides when it is
        // stopped and the next track chosen.
        StartCoroutine("fadeAndLoadNewTrack", stealthBG.length);

        yield return 1;
    }

    public void PlayCaught()
    {
        // A caught sound that is already playing is not restarted; each fresh start resets its
        // volume to the shared background level.
        if (!m_CaughtSource.isPlaying) {
            m_CaughtSource.volume = HypeSoundManager.BG_VOLUME;
            m_CaughtSource.Play ();
        }
    }


    IEnumerator LoadAudio()
    {
        // Runs once; UnloadAudio clears the flag so a later call loads again.
        if (m_audioLoaded) yield break;

        string currentLevelDataBundleName = GameManager.gameManager.CurrentLevel.BGAssetBundleName;

        WWW assetBundleWWW = WWW.LoadFromCacheOrDownload (LoadingProgress.m_savePath + currentLevelDataBundleName, GameManager.gameManager.m_appVersion);
        yield return assetBundleWWW;

        AssetBundle soundBundle = assetBundleWWW.assetBundle;

        assetBundleWWW.Dispose ();
        assetBundleWWW = null;

        AudioClip BagAreaLoop = (AudioClip)soundBundle.Load (m_bagAreaSoundName);
        AudioClip VialAreaLoop = (AudioClip)soundBundle.Load (m_vialAreaSoundName);
        AudioClip CaughtLoop = (AudioClip)soundBundle.Load (m_caughtSoundName);

        soundBundle.Unload (false);

        m_bagAreaSource.clip = BagAreaLoop;
        m_vialAreaSource.clip = VialAreaLoop;
        m_CaughtSource.clip = CaughtLoop;

        m_audioLoaded = true;
        yield return 1;
    }

    /// <summary>
    /// Clears the three clips, deletes the cached asset bundles and lets LoadAudio run again.
    /// </summary>
    private void UnloadAudio()
    {
        m_bagAreaSource.clip = null;
        m_vialAreaSource.clip = null;
        m_CaughtSource.clip = null;
        Caching.CleanCache();
        m_audioLoaded = false;
    }
}
