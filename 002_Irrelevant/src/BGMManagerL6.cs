/*
 * Sequences six background tracks for a level, each loaded from the level's asset bundle when its
 * Play method runs. Five of them follow one pattern: check m_state, wait for LoadAudio and
 * resourceLoad, mix the source in through the sound manager, in some cases drop earlier clips with
 * UnloadAudio, and set m_state. Gratification differs: it plays its source directly, without
 * BG_MixInTrack, and leaves m_state alone.
 */
using UnityEngine;
using System.Collections;

public enum BGState_L6 { None, Shooting1, VaultEntry, Lasers, Gratification, Shooting2, Boss, Count };
public class BGMManager_L6 : MonoBehaviour
{
    HypeSoundManager soundManager;

    public string Shooting1Path;
    public string VaultEntryPath;
    public string LasersPath;
    public string GratificationPath;
    public string Shooting2Path;
    public string BossPath;

    public string Shooting1Name;
    public string VaultEntryName;
    public string LasersName;
    public string GratificationName;
    public string Shooting2Name;
    public string BossName;

    public AudioSource Shooting1Source;
    public AudioSource VaultEntrySource;
    public AudioSource LasersSource;
    public AudioSource GratificationSource;
    public AudioSource Shooting2Source;
    public AudioSource BossSource;

    /// <summary>
    /// Read by the Play guards and set by every handler except Gratification's.
    /// </summary>
    private BGState_L6 m_state = BGState_L6.None;

    private BGPlayState m_playState;

    private bool m_audioLoaded = false;

    /// <summary>
    /// Unlike the L4 and L5 managers, this one does not copy the Name fields into the Path fields,
    /// so the loaders use the Path values as set.
    /// </summary>
    void Start()
    {
        soundManager = (GameManager.levelManager as GameLevel).soundManager;
    }

    /// <summary>
    /// The guard reads m_state, which the handler sets only after the load completes.
    /// </summary>
    public void PlayShooting1()
    {
        if (m_state == BGState_L6.Shooting1) return;
        StartCoroutine(HandlePlayShooting1());
    }

    IEnumerator HandlePlayShooting1()
    {
        yield return StartCoroutine(LoadAudio(BGState_L6.Shooting1));
        soundManager.BG_MixInTrack(Shooting1Source);
        m_state = BGState_L6.Shooting1;
        m_playState = BGPlayState.Playing;

        yield return 1;
    }

    public void PlayVaultEntry()
    {
        if (m_state == BGState_L6.VaultEntry) return;
        StartCoroutine(HandlePlayVaultEntry());
    }

    IEnumerator HandlePlayVaultEntry()
    {
        yield return StartCoroutine(LoadAudio(BGState_L6.VaultEntry));
        soundManager.BG_MixInTrack(VaultEntrySource);
        m_state = BGState_L6.VaultEntry;
        m_playState = BGPlayState.Playing;

        yield return 1;
    }

    public void PlayLasers()
    {
        if (m_state == BGState_L6.Lasers) return;
        StartCoroutine(HandlePlayLasers());
    }

    IEnumerator HandlePlayLasers()
    {
        yield return StartCoroutine(LoadAudio(BGState_L6.Lasers));
        soundManager.BG_MixInTrack(LasersSource);
        // Here the earlier clips are dropped after the new source is mixed in and before m_state
        // changes.
        UnloadAudio(BGState_L6.Lasers);
        m_state = BGState_L6.Lasers;
        m_playState = BGPlayState.Playing;

        yield return 1;
    }

    /// <summary>
    /// Has no state guard: every call reloads the clip and plays it from the start.
    /// </summary>
    public void PlayGratification()
    {
        StartCoroutine(HandlePlayGratification());
    }

    IEnumerator HandlePlayGratification()
    {
        yield return StartCoroutine(LoadAudio(BGState_L6.Gratification));


        // Played directly and then handed to the sound manager through AddControlledBGSource.
        // UnloadAudio has no Gratification case, so its only effect here is clearing the asset
        // bundle cache.
        GratificationSource.Play();
        UnloadAudio(BGState_L6.Gratification);
        soundManager.AddControlledBGSource(GratificationSource);
    }

    public void PlayShooting2()
    {
        if (m_state == BGState_L6.Shooting2) return;
        StartCoroutine(HandlePlayShooting2());
    }

    IEnumerator HandlePlayShooting2()
    {
        yield return StartCoroutine(LoadAudio(BGState_L6.Shooting2));
        soundManager.BG_MixInTrack(Shooting2Source);
        UnloadAudio(BGState_L6.Shooting2);
        m_state = BGState_L6.Shooting2;
        m_playState = BGPlayState.Playing;

        yield return 1;
    }

    public void PlayBoss()
    {
        if (m_state == BGState_L6.Boss) return;
        StartCoroutine(HandlePlayBoss());
    }

    IEnumerator HandlePlayBoss()
    {
        yield return StartCoroutine(LoadAudio(BGState_L6.Boss));
        soundManager.BG_MixInTrack(BossSource);
        UnloadAudio(BGState_L6.Boss);
        m_state = BGState_L6.Boss;
        m_playState = BGPlayState.Playing;

        yield return 1;
    }

    /// <summary>
    /// Maps a state to its path and source and waits for resourceLoad to finish; None and Count
    /// load nothing and end at once.
    /// </summary>
    IEnumerator LoadAudio(BGState_L6 state)
    {
        switch (state)
        {
            case BGState_L6.Shooting1:
                yield return StartCoroutine(resourceLoad(Shooting1Path, Shooting1Source));
                break;
            case BGState_L6.VaultEntry:
                yield return StartCoroutine(resourceLoad(VaultEntryPath, VaultEntrySource));
                break;
            case BGState_L6.Lasers:
                yield return StartCoroutine(resourceLoad(LasersPath, LasersSource));
                break;
            case BGState_L6.Gratification:
                yield return StartCoroutine(resourceLoad(GratificationPath, GratificationSource));
                break;
            case BGState_L6.Shooting2:
                yield return StartCoroutine(resourceLoad(Shooting2Path, Shooting2Source));
                break;
            case BGState_L6.Boss:
                yield return StartCoroutine(resourceLoad(BossPath, BossSource));
                break;
        }
    }

    /// <summary>
    /// Each call fetches the bundle, copies the named asset with Instantiate, assigns the copy and
    /// unloads the bundle with false so the copy survives.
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
    /// Lasers clears Shooting1 and VaultEntry; Shooting2 also clears Gratification; Boss clears all
    /// of those plus Lasers. Any other state clears no clips. The asset bundle cache is cleared on
    /// every call.
    /// </summary>
    private void UnloadAudio(BGState_L6 state)
    {
        switch (state)
        {
            case BGState_L6.Lasers:
                if (Shooting1Source.clip != null)
                    Shooting1Source.clip = null;
                if (VaultEntrySource.clip != null)
                    VaultEntrySource.clip = null;
                break;
            case BGState_L6.Shooting2:
                if (Shooting1Source.clip != null)
                    Shooting1Source.clip = null;
                if (VaultEntrySource.clip != null)
                    VaultEntrySource.clip = null;
                if (GratificationSource.clip != null)
                    GratificationSource.clip = null;
                break;
            case BGState_L6.Boss:
                if (Shooting1Source.clip != null)
                    Shooting1Source.clip = null;
                if (VaultEntrySource.clip != null)
                    VaultEntrySource.clip = null;
                if (GratificationSource.clip != null)
                    GratificationSource.clip = null;
                if (LasersSource.clip != null)
                    LasersSource.clip = null;
                break;

        }
        Caching.CleanCache();
    }
}
