/*
 * Drives the game through a test host that fakes scenes, frames, touches, keys, axes and GUI
 * sliders, and checks sound volumes, music mixing, one-shot sounds, the input managers, the
 * first-run bundle download and the ad banners. Boot builds the host's level table and first
 * scene, and a loader callback creates each level's objects by name. LevelObject supplies the
 * manager object every level needs, including its HypeSoundManager, which most tests reach through
 * GameManager.levelManager. HypeSoundManager's volumes are statics that carry from one test to the
 * next, so Dispose puts both back to 1. The download tests run a real HTTP server on the loopback
 * address and poll frames against wall-clock time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Sound, music, input, first-run download and ads/push.</summary>
public class SoundInputTests : HostTest, IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test and not only
    /// once per class.
    /// </summary>
    public SoundInputTests()
    {
        // wwwAssets keeps its bundle list in statics, built once per run of the game.
        typeof(wwwAssets).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>
    /// Implemented explicitly, so the plain Dispose() call below cannot reach this method and goes
    /// to the Dispose the class inherits.
    /// </summary>
    void IDisposable.Dispose()
    {
        // Tests set these statics (0.5 in the one-shot test, the slider values in the slider
        // test), and later tests assume both start at 1.
        HypeSoundManager.SFX_VOLUME = HypeSoundManager.BG_VOLUME = 1f;
        Dispose();
    }

    /// <summary>What the first scene holds: the GameManager with its fade, save and GUI children. It then
    /// loads the first of levels, whose objects loader creates by level name.</summary>
    static GameManager Boot(Level[] levels, Action<string> loader, Action<GameManager> setup = null)
    {
        GameManager gm = null;
        // Index 0 is the boot scene, so each level's id equals its index in Host.Levels. For
        // example, levels A and B give ["Boot", "A", "B"] with ids 1 and 2.
        Host.Levels = new string[levels.Length + 1];
        Host.Levels[0] = "Boot";
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].levelId = i + 1;
            Host.Levels[i + 1] = levels[i].levelName;
        }
        // The loader only gets the level's name; the index the host passes is dropped.
        Host.LevelLoader = (i, name) => loader(name);
        Host.Scene(() =>
        {
            gm = NewGameManager(0.1f);
            gm.m_gameLevels = levels;
            // Start level 1 is the first entry of levels, since slot 0 is "Boot".
            gm.m_StartLevel = 1;
            gm.m_liteVersion = false;
            // setup runs after the defaults above, so it can override any of them.
            if (setup != null) setup(gm);
        });
        // Lets the boot scene run long enough to load the start level and create its manager
        // through loader.
        Host.Run(0.2f);
        return gm;
    }

    static Level NewLevel(string name, LevelType type = LevelType.Game)
    {
        Level level = new Level();
        level.levelName = name;
        level.levelType = type;
        // For the name "Level" this gives "BG_Level.unity3d", the file the music test writes
        // before booting.
        level.BGAssetBundleName = "BG_" + name + ".unity3d";
        return level;
    }

    /// <summary>A level's manager object: the LevelManager with its UI camera, input manager and sound manager
    /// (and the GameplayManager a GameLevel needs).</summary>
    static T LevelObject<T>() where T : LevelManager
    {
        GameObject go = new GameObject(typeof(T).Name);
        // The GameplayManager goes on before T is added, and gets an empty sequence list, only for
        // GameLevel types.
        if (typeof(GameLevel).IsAssignableFrom(typeof(T))) go.AddComponent<GameplayManager>().m_Sequences = new Sequence[0];
        T lvl = go.AddComponent<T>();
        lvl.levelName = typeof(T).Name;
        lvl.m_levelUICamera = new GameObject("UICamera").AddComponent<Camera>();
        lvl.m_inputManager = go.AddComponent<BlankInputManager>();
        lvl.soundManager = go.AddComponent<HypeSoundManager>();
        // The music test waits 0.8 s after each message, longer than this 0.5 s mix, so the old
        // track has finished mixing out when it is checked.
        lvl.soundManager.m_mixTime = 0.5f;
        return lvl;
    }

    static HypeSoundManager BootSoundLevel()
    {
        Boot(new[] { NewLevel("Level") }, name => LevelObject<TestLevelManager>());
        // Reads the sound manager through the level manager that the boot made current, not
        // through the object LevelObject returned.
        return GameManager.levelManager.soundManager;
    }

    static AudioSource Source(string name, bool loop = false)
    {
        AudioSource source = new GameObject(name).AddComponent<AudioSource>();
        // Gives the source a clip, so Play has something to play.
        source.clip = new AudioClip();
        source.loop = loop;
        return source;
    }

    [Fact]
    public void DraggingTheVolumeSlidersSetsTheVolumesAndRegisteredSourcesFollow()
    {
        HypeSoundManager sound = BootSoundLevel();
        AudioSource sfx = Source("engine");
        AudioSource music = Source("music");
        // The effect source is registered and the music goes in as the background track, so both
        // should follow the slider volumes.
        sound.AddControlledSFXSource(sfx);
        sound.BG_ReplaceTrack(music);

        Camera uiCamera = null;
        DragObjectSfx sfxSlider = null;
        DragObjectBg bgSlider = null;
        Host.Scene(() =>
        {
            uiCamera = new GameObject("SoundPageCamera").AddComponent<Camera>();
            // The default camera faces +z, so from z = -10 it sees the knobs at z = 0.
            uiCamera.transform.position = new Vector3(0f, 0f, -10f);
            sfxSlider = new GameObject("SfxSlider").AddComponent<DragObjectSfx>();
            bgSlider = new GameObject("BgSlider").AddComponent<DragObjectBg>();
            sfxSlider.m_Object = Knob("soundsfx", 0f);
            bgSlider.m_Object = Knob("soundbg", 3f);
            sfxSlider.uiCamera = bgSlider.uiCamera = uiCamera;
            // A layer mask of -1 has every bit set, so the hit test accepts every layer.
            sfxSlider.hitLayer = bgSlider.hitLayer = -1;
            // The knob runs from x = 2 (volume 0) to x = -2 (volume 1).
            sfxSlider.moveBound = bgSlider.moveBound = new Vector2(2f, -2f);
        });
        // The sound page enables both sliders while it is shown.
        sfxSlider.Enable(true);
        // Knob positions map to volume linearly. Going from x = 0 to x = -1 is a quarter of the
        // 4-unit range toward volume 1: 0.5 + 0.25 = 0.75.
        bgSlider.Enable(true);

        // The drag starts on the sfx knob at y = 0. The next drag starts on the bg knob at y = 3
        // and moves it to x = 1, which gives 0.5 - 0.25 = 0.25.
        Drag(uiCamera, new Vector3(0f, 0f, 0f), new Vector3(-1f, 0f, 0f));
        Assert.Equal(0.75f, HypeSoundManager.SFX_VOLUME, 2);
        Assert.Equal(0.75f, sfx.volume, 2);

        Drag(uiCamera, new Vector3(0f, 3f, 0f), new Vector3(1f, 3f, 0f));
        Assert.Equal(0.25f, HypeSoundManager.BG_VOLUME, 2);
        Assert.Equal(0.25f, music.volume, 2);

        // The older on-screen sound page: its two GUILayout sliders (effects first, then music)
        SoundScreenSlider screen = null;
        Host.Scene(() =>
        {
            screen = new GameObject("SoundScreen").AddComponent<SoundScreenSlider>();
            screen.SfxTexture = screen.FxTexture = new Texture2D(64, 32);
            screen.sfxTest = Source("sfxPreview");
            screen.bgTest = Source("bgPreview");
        });
        // A frame runs before the slider values are set, so the two sliders exist in slot order (0
        // effects, 1 music).
        Host.Frame();
        Host.SetSliderValue(0, 0.5f);
        Host.SetSliderValue(1, 0.6f);
        Host.Run(0.2f);
        Assert.Equal(0.5f, HypeSoundManager.SFX_VOLUME, 2);
        Assert.Equal(0.6f, music.volume, 2);
        // The effect source's volume is only checked after the screen has been disabled.
        screen.enabled = false;
        Assert.Equal(0.5f, sfx.volume, 2);
    }

    static Transform Knob(string tag, float y)
    {
        GameObject knob = new GameObject("Knob " + tag);
        knob.tag = tag;
        knob.transform.position = new Vector3(0f, y, 0f);
        knob.AddComponent<BoxCollider>();
        return knob.transform;
    }

    static void Drag(Camera camera, Vector3 from, Vector3 to)
    {
        // Touches are given in screen pixels, so the world points are projected through the same
        // camera the sliders use.
        Vector3 a = camera.WorldToScreenPoint(from), b = camera.WorldToScreenPoint(to);
        Host.Touch(0, new Vector2(a.x, a.y), TouchPhase.Began);
        Host.Touch(0, new Vector2(b.x, b.y), TouchPhase.Moved);
        Host.Touch(0, new Vector2(b.x, b.y), TouchPhase.Ended);
        // A single Moved step jumps straight to the end point; the run lets the sliders react to
        // the whole gesture.
        Host.Run(0.2f);
    }

    /// <summary>Messages the triggers and sequences send to the level (or, for an area, to the music
    /// manager), and the source that must be the background track after each (the one before it mixed
    /// out and stopped).</summary>
    [Theory]
    [InlineData("LevelManager_6_1", "PlayNonShooting=m_NonShootingLoop PlayShooting=m_ShootingLoop PlayNonShooting=m_NonShootingLoop PlayShooting=m_ShootingLoop PlayShooting=m_ShootingLoop")]
    [InlineData("LevelManager_6_2", "PlayDriving=m_DrivingLoop PlayChasing=m_ChasingLoop")]
    [InlineData("LevelManager_6_3", "PlayStealthBGM=m_bgSource EnterBagArea=m_bagAreaSource ExitBagArea=m_bgSource EnterVialArea=m_vialAreaSource")]
    [InlineData("LevelManager_6_4", "PlayDrive1=m_DrivingLoop1 PlayChase1=m_ChasingLoop1")]
    [InlineData("LevelManager_6_5", "PlayChasing1=m_ChasingLoop1 BeamWalkStart=m_BeamWalkLoop BeamWalkEnd=m_ChasingLoop1")]
    [InlineData("LevelManager_6_6", "PlayShooting1=Shooting1Source PlayLasers=LasersSource")]
    public void EachLevelsMusicManagerPlaysAndMixesItsTracksOnTheMessages(string levelManager, string steps)
    {
        // Only three placeholder bytes are written, under the file name NewLevel gives the level's
        // background bundle, in the folder the loading code reads from.
        File.WriteAllBytes(Path.Combine(DataPath, "BG_Level.unity3d"), new byte[] { 1, 2, 3 });
        LoadingProgress.m_savePath = "file://" + DataPath + "/";
        // The manager type is looked up by name at run time, so LevelObject has to be invoked
        // through reflection with that type as its type argument.
        Type lvlType = typeof(GameLevel).Assembly.GetType(levelManager);
        MonoBehaviour bgm = null;
        Boot(new[] { NewLevel("Level") }, name =>
        {
            LevelManager lvl = (LevelManager)typeof(SoundInputTests).GetMethod("LevelObject", BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(lvlType).Invoke(null, null);
            // Takes the first public field whose type name starts with "BGMManager"; the level
            // type must have one, or field is null here.
            FieldInfo field = Array.Find(lvlType.GetFields(), f => f.FieldType.Name.StartsWith("BGMManager"));
            bgm = (MonoBehaviour)new GameObject("BGM").AddComponent(field.FieldType);
            field.SetValue(lvl, bgm);
            // Fills each public field of the music manager: every AudioSource gets a looping
            // source named after its field, strings ending in Name or Path get their own field
            // name, and string arrays get one entry.
            foreach (FieldInfo f in field.FieldType.GetFields())
            {
                if (f.FieldType == typeof(AudioSource)) f.SetValue(bgm, Source(f.Name, true));
                else if (f.FieldType == typeof(string) && (f.Name.EndsWith("Name") || f.Name.EndsWith("Path"))) f.SetValue(bgm, f.Name);
                else if (f.FieldType == typeof(string[])) f.SetValue(bgm, new[] { "StealthLoop" });
            }
        });
        HypeSoundManager sound = GameManager.levelManager.soundManager;
        AudioSource previous = null;
        // Each step has the form Message=Field. For example, in "EnterBagArea=m_bagAreaSource",
        // the message goes out and m_bagAreaSource must then be the playing background track.
        foreach (string step in steps.Split(' '))
        {
            string[] pair = step.Split('=');
            (lvlType.GetMethod(pair[0]) != null ? GameManager.levelManager : bgm).SendMessage(pair[0]);
            Host.Run(0.8f);
            AudioSource track = (AudioSource)bgm.GetType().GetField(pair[1]).GetValue(bgm);
            Assert.Same(track, sound.m_bgSource);
            Assert.True(track.isPlaying, pair[0] + " plays " + pair[1]);
            // When a step names the track already playing (the last two steps of
            // LevelManager_6_1), there is no previous track to check for being stopped.
            if (previous != null && previous != track) Assert.False(previous.isPlaying, pair[0] + " mixes out the track before");
            previous = track;
        }
    }

    [Fact]
    public void OneShotSoundsPlayThenDestroyThemselves()
    {
        HypeSoundManager sound = BootSoundLevel();
        HypeSoundManager.SFX_VOLUME = 0.5f;
        GameObject barrel = new GameObject("Barrel");
        // The effect sound plays at the effects volume of 0.5. The second call, for the
        // background, must make the manager's background source play.
        HypeSoundManager.PlayAndDestroy(new AudioClip(), barrel.transform, SoundType.SFX, false);
        HypeSoundManager.PlayAndDestroy(new AudioClip(), barrel.transform, SoundType.BG, true);
        Host.Frame();
        AudioSource oneShot = GameObject.Find("PlayAndDestroy").GetComponent<AudioSource>();
        Assert.True(oneShot.isPlaying);
        Assert.Equal(0.5f, oneShot.volume, 3);
        Assert.True(sound.m_bgSource.isPlaying);

        Host.Run(1.2f);
        // Unity's == treats a destroyed object as null even though the C# reference is still set,
        // so Assert.Null would not see the destruction here.
        Assert.True(oneShot == null);
        Assert.Null(GameObject.Find("PlayAndDestroy"));
    }

    [Fact]
    public void SoundEffectsMuteFadeAndFollowTheVolume()
    {
        HypeSoundManager sound = BootSoundLevel();
        AudioSource sfx = Source("truck", true);
        AudioSource menuClick = Source("click");
        // This source ignores the listener volume and is never registered, so Mute must leave it
        // alone.
        menuClick.ignoreListenerVolume = true;
        sound.AddControlledSFXSource(sfx);
        sfx.Play();

        sound.SFX_MuteAll();
        Assert.Equal(0f, sfx.volume);
        sound.SFX_UnmuteAll();
        // Unmuting brings the volume back to the SFX_VOLUME of 1 that Dispose leaves between
        // tests.
        Assert.Equal(1f, sfx.volume);

        sound.Mute();
        Assert.True(sfx.mute);
        Assert.False(menuClick.mute);
        sound.Unmute();
        Assert.False(sfx.mute);

        // After a quarter second the fade is part way through. By 0.65 s it has reached zero and
        // the source has stopped.
        sound.SFX_Fade(FadeType.FadeOut, true);
        Host.Run(0.25f);
        Assert.InRange(sfx.volume, 0.3f, 0.7f);
        Host.Run(0.4f);
        Assert.Equal(0f, sfx.volume);
        Assert.False(sfx.isPlaying);
    }

    [Fact]
    public void TouchPcPs3AndBlankInputReachTheNamedButtonsAndAxes()
    {
        // No levels and no loader: only the boot scene's GameManager is needed for input.
        Boot(new Level[0], null);
        inputButton fire = new inputButton();
        fire.m_centrePosition = new Vector2(100f, 100f);   // measured from the top left
        fire.m_bounds = new Vector2(80f, 80f);
        fire.m_isEnabled = true;
        touchDPad pad = new touchDPad();
        pad.centrePos = new Vector2(300f, 200f);
        pad.m_handleWidth = 60f;
        pad.m_joystickWidth = 100f;
        TouchInputManager touch = null;
        Host.Scene(() =>
        {
            touch = new GameObject("TouchInput").AddComponent<TouchInputManager>();
            touch.m_staticInputButtons = new[] { new NamedInputButton { buttonName = GameButton.Fire1, button = fire } };
            touch.m_staticInputJoysticks = new[] { new NamedInputJoystick { joystickName = GameJoystick.Movement, joystick = pad } };
        });
        touch.Initialize();

        // The touch height is flipped from the button's top-left coordinates, 768 - 100, which
        // treats the screen as 768 pixels high.
        Host.Touch(0, new Vector2(100f, 768f - 100f), TouchPhase.Began);
        Host.Touch(1, new Vector2(300f, 200f), TouchPhase.Began);
        // The 25-pixel move right gives 0.5, which is 25 over half the 100-pixel joystick width.
        // There is no vertical movement, so y stays 0.
        Host.Touch(1, new Vector2(325f, 200f), TouchPhase.Moved);
        Host.Frame();
        Assert.True(touch.getButtonDown(GameButton.Fire1) && touch.getButton(GameButton.Fire1));
        // The button touch is not repeated in this frame, so the button reports its release
        // without an Ended phase.
        Host.Frame();
        Assert.True(touch.getButtonUp(GameButton.Fire1));
        Assert.Equal(new Vector2(0.5f, 0f), touch.getAxis(GameJoystick.Movement));
        // No joystick is registered for Camera, so its axis reads zero.
        Assert.Equal(Vector2.zero, touch.getAxis(GameJoystick.Camera));

        PCInputManager pc = null;
        PS3InputManager ps3 = null;
        BlankInputManager blank = null;
        Host.Scene(() =>
        {
            pc = new GameObject("PC").AddComponent<PCInputManager>();
            ps3 = new GameObject("PS3").AddComponent<PS3InputManager>();
            blank = new GameObject("Blank").AddComponent<BlankInputManager>();
        });
        // All three managers read the same faked keys and axes.
        foreach (InputManager manager in new InputManager[] { pc, ps3, blank }) manager.Initialize();
        Host.KeyDown(KeyCode.P);
        Host.KeyDown(KeyCode.JoystickButton0);
        Host.SetAxis("Horizontal", 1f);
        // The R2 axis alone drives Fire1 on the PS3 manager, while JoystickButton0 drives both
        // Jump and Turret.
        Host.SetAxis("PS3R2", 1f);
        Host.Frame();
        Assert.True(pc.getButtonDown(GameButton.Pause));
        Assert.Equal(new Vector2(1f, 0f), pc.getAxis(GameJoystick.Movement));
        Assert.True(ps3.getButton(GameButton.Jump) && ps3.getButton(GameButton.Turret) && ps3.getButton(GameButton.Fire1));
        Assert.True(ps3.getButtonDown(GameButton.Jump) && ps3.getButtonDown(GameButton.Fire1));
        foreach (GameButton button in Enum.GetValues(typeof(GameButton)))
            Assert.False(blank.getButton(button) || blank.getButtonDown(button) || blank.getButtonUp(button));
        Assert.Equal(Vector2.zero, blank.getAxis(GameJoystick.Movement));

        // Held on: no second press; let go: the release frame.
        Host.Frame();
        // Held for a second frame, the buttons are neither newly down nor up.
        Assert.False(ps3.getButtonDown(GameButton.Jump) || ps3.getButtonDown(GameButton.Fire1) || ps3.getButtonUp(GameButton.Fire1));
        Host.KeyUp(KeyCode.JoystickButton0);
        Host.SetAxis("PS3R2", 0f);
        Host.Frame();
        Assert.True(ps3.getButtonUp(GameButton.Jump) && ps3.getButtonUp(GameButton.Fire1));
    }

    /// <summary>A small bundle server on this machine: it answers every path with the path's bytes.</summary>
    sealed class BundleServer : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        public readonly List<string> Served = new List<string>();
        public readonly string Url;

        public BundleServer()
        {
            // The port is free when probed, so the listener can bind to it on the loopback
            // address.
            Url = "http://127.0.0.1:" + FreePort() + "/";
            m_listener.Prefixes.Add(Url);
            m_listener.Start();
            new Thread(() =>
            {
                // GetContext blocks until a request arrives. Once Close stops the listener it
                // throws, the catch swallows that, and the loop ends because IsListening is false.
                while (m_listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext ctx = m_listener.GetContext();
                        // The body is the request path itself, so a request for CP_L1.unity3d is
                        // answered with "/CP_L1.unity3d". The test later compares the saved files
                        // against this.
                        byte[] body = System.Text.Encoding.UTF8.GetBytes(ctx.Request.Url.AbsolutePath);
                        // Served is read from the test thread, so adding to it is locked. The
                        // leading slash is trimmed so entries match bundle file names.
                        lock (Served) Served.Add(ctx.Request.Url.AbsolutePath.TrimStart('/'));
                        ctx.Response.ContentLength64 = body.Length;
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { m_listener.Close(); }
    }

    /// <summary>Runs frames until done, giving downloads (real requests in the background) up to 10 s of real time.</summary>
    static void RunUntil(Func<bool> done)
    {
        // done is checked before each frame, and frames sleep 5 ms so real downloads can finish.
        // On timeout it returns quietly and the assertions after it fail instead.
        for (DateTime end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(5)) Host.Frame();
    }

    static int FreePort()
    {
        // Port 0 lets the operating system choose a free port, which is read back and released at
        // once.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    static Level[] DownloadLevels()
    {
        Level bundled = NewLevel("Shooting_v9", LevelType.Menu);
        bundled.requiresLoading = true;
        bundled.sceneAssetBundleName = "Scene_L1.unity3d";
        bundled.CPAssetBundleName = "CP_L1.unity3d";
        bundled.BGAssetBundleName = "BG_L1.unity3d";
        // The download screen comes first, so it is the start level, with id 1. The bundled level
        // names three bundles that the download has to fetch.
        return new[] { NewLevel("AssetLoader", LevelType.Menu), NewLevel("MainMenu_v7_Full_res", LevelType.Menu), NewLevel("Loading", LevelType.Menu), bundled };
    }

    /// <summary>Creates the download screen (or, for "Loading", the loading screen) with the parts it shows.</summary>
    static void DownloadScreens(string name, string url, List<LevelManager> made)
    {
        if (name == "AssetLoader")
        {
            AssetLoader loader = LevelObject<AssetLoader>();
            loader._wwwAsset = loader.gameObject.AddComponent<wwwAssets>();
            loader._wwwAsset.m_wwwUrl = url;
            loader.number = new GameObject("Numbers").AddComponent<Numbers>();
            // The four digit slots share one renderer, since the test never reads which digit is
            // shown.
            loader.number.hundreds = loader.number.tens = loader.number.ones = loader.number.percent = new GameObject("Digit").AddComponent<MeshRenderer>();
            loader.number.numberMaterials = new Material[10];
            loader.progressBar = new GameObject("ProgressBar").AddComponent<ProgressBar>();
            loader.progressBar.progressBar = loader.progressBar.transform;
            loader.progressBar.scaleValues = new Vector2(0f, 1f);
            loader.downloadStatus = new GameObject("DownloadStatus").AddComponent<DownloadStatus>();
            loader.downloadStatus.statusRenderer = new GameObject("Status").AddComponent<MeshRenderer>();
            loader.downloadStatus.statusTextures = new Texture[18];
            loader.msgLoadFile = new GameObject("msgLoadFile");
            loader.msgDownloading = new GameObject("msgDownloading");
            loader.msgDownloadError = new GameObject("msgDownloadError");
            loader.msgFileStatus = new GameObject("msgFileStatus");
            loader.msgErrorNetwork = new GameObject("msgErrorNetwork");
            loader.msgErrorDisk = new GameObject("msgErrorDisk");
            loader.msgEndOptions = new GameObject("msgEndOptions");
            made.Add(loader);
        }
        else if (name == "Loading")
        {
            LoadingProgress loading = LevelObject<LoadingProgress>();
            loading.LoadingBarObj = new GameObject("LoadingBar").transform;
            loading.msgErrorLoading = new GameObject("msgErrorLoading");
            loading.msgEndOptions = new GameObject("msgEndOptions");
            // A short wait before loading keeps the load within the test's frame runs.
            loading.m_waitBeforeLoad = 0.2f;
            made.Add(loading);
        }
    }

    [Fact]
    public void FirstRunDownloadsEveryBundleThenTheLoadingScreenLoadsASavedBundleLevel()
    {
        using (BundleServer server = new BundleServer())
        {
            List<LevelManager> made = new List<LevelManager>();
            // Loading goes through the "Loading" level, the LoadingProgress screen created by
            // DownloadScreens.
            GameManager gm = Boot(DownloadLevels(), name => DownloadScreens(name, server.Url, made), g => g.m_LoadingLevelName = "Loading");
            AssetLoader loader = (AssetLoader)made[0];
            HashSet<int> fileShown = new HashSet<int>();
            RunUntil(() =>
            {
                // The counter is sampled once per frame, so a file shown only between samples
                // would be missed.
                fileShown.Add(loader.downloadStatus.fileStatus);   // the "file N" counter shown while downloading
                return Application.loadedLevelName == "MainMenu_v7_Full_res";
            });

            // CP_Roof.unity3d is named by no level here, so the downloader's own bundle list also
            // goes into the request order.
            Assert.Equal(new[] { "Scene_L1.unity3d", "CP_L1.unity3d", "BG_L1.unity3d", "CP_Roof.unity3d" }, server.Served.ToArray());
            foreach (string file in server.Served)
                Assert.Equal("/" + file, File.ReadAllText(Path.Combine(DataPath, file)));
            // Superset only requires that counters 1 to 4 were each seen at some point; other
            // values such as 0 may also appear.
            Assert.Superset(new HashSet<int> { 1, 2, 3, 4 }, fileShown);
            Assert.Equal("MainMenu_v7_Full_res", Application.loadedLevelName);

            Host.Run(0.2f);
            // Moving to the bundled level goes through the loading screen, which must load its
            // saved bundle from disk and attach it to the level.
            gm.MoveToLevel("Shooting_v9");
            RunUntil(() => Application.loadedLevelName == "Shooting_v9");
            Assert.Equal("Shooting_v9", Application.loadedLevelName);
            Assert.NotNull(gm.FindLevelByName("Shooting_v9").assetBundle);
        }
    }

    [Fact]
    public void DownloadWithTheServerDownShowsTheNetworkError()
    {
        List<LevelManager> made = new List<LevelManager>();
        // Nothing listens on the probed port, so the request fails to connect.
        Boot(DownloadLevels(), name => DownloadScreens(name, "http://127.0.0.1:" + FreePort() + "/", made));
        AssetLoader loader = (AssetLoader)made[0];
        RunUntil(() => loader.msgDownloadError.active);

        // The failure is classed as a network error, not a disk error, and the game stays on the
        // download screen.
        Assert.Equal(DownloadErrorType.Network, loader._wwwAsset.errorType);
        Assert.True(loader.msgErrorNetwork.active);
        Assert.False(loader.msgErrorDisk.active);
        Assert.Equal("AssetLoader", Application.loadedLevelName);
    }

    [Fact]
    public void AdBannersMoveWithTheLevelTypeAndPushRegistersOnStart()
    {
        Boot(new[] { NewLevel("Level") }, name => LevelObject<TestLevelManager>(), gm =>
        {
            gm.m_isEnableAd = true;
            gm.m_adAdapter = new GameObject("AdAdapter");
            gm.m_adAdapter.AddComponent<AdWhirlAdapter>();
            gm.m_adAdapter.AddComponent<GSAdMobAndroidAdapter>();
            gm.m_adAdapter.AddComponent<APN>();
        });
        // Extra time lets the first level start so the banner is moved for its level type.
        Host.Run(0.2f);
        List<string> log = Host.Log;
        Assert.Contains("Push: registered for remote notifications All", log);
        // Created at the bottom before any level, then rebuilt at the top for the game level.
        int bottom = log.IndexOf("Ad banner: banner at 352, 718");
        int destroyed = log.IndexOf("Ad banner: banner destroyed");
        int top = log.IndexOf("Ad banner: banner at 352, 0");
        Assert.True(bottom >= 0 && bottom < destroyed && destroyed < top, string.Join("\n", log));
        // The Android adapter follows the same order: it destroys its banner before placing the
        // phone-sized banner at the top.
        Assert.True(log.IndexOf("Android ad banner: banner destroyed") < log.IndexOf("Android ad banner: phone_320x50 banner at 352, 0"));
    }
}
