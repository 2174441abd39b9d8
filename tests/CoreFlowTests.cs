using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Game flow: boot and level moves, front-end screens, save data, menus, pause and end of level,
/// fades and HUD, sequences, credits and the buy-full-version screen.</summary>
public class CoreFlowTests : HostTest, IDisposable
{
    /// <summary>The build settings' level list; a level's levelId is its index here.</summary>
    static readonly string[] BuildLevels = { "0_Boot", "1_Splash", "2_UnitySplash", "3_Disclaimer", "3_IntroMovie",
        "4_MainMenu_v6", "Shooting_v39", "6_2_Driving_v13", "8_Credits", "9_BuyFull", "0_Profile" };

    /// <summary>What the loader creates for each level name.</summary>
    readonly Dictionary<string, Action> m_scenes = new Dictionary<string, Action>();
    readonly List<string> m_seqChanges = new List<string>();
    GameManager m_gm;
    PageMenu m_pause, m_menu;

    public CoreFlowTests()
    {
        HypeSoundManager.BG_VOLUME = HypeSoundManager.SFX_VOLUME = 1f;
        m_scenes["4_MainMenu_v6"] = delegate { MainMenu(false); };
        m_scenes["Shooting_v39"] = delegate { GameLevelScene("Shooting_v39", "6_2_Driving_v13"); };
        m_scenes["6_2_Driving_v13"] = delegate { GameLevelScene("6_2_Driving_v13", "8_Credits"); };
    }

    /// <summary>The volumes and the player state are statics: the next tests find them as they were.</summary>
    public new void Dispose()
    {
        HypeSoundManager.BG_VOLUME = HypeSoundManager.SFX_VOLUME = 1f;
        TPSController._state = null;
        base.Dispose();
    }

    // ------------------------------------------------------------------ scenes

    /// <summary>The first scene: the GameManager with its level table, ad adapter, pause screen and its
    /// FadeManager, SaveManager, GUIManager children. Loading the start level begins at the first frame.</summary>
    void Boot(int a_startLevel)
    {
        Host.Levels = BuildLevels;
        Host.LevelLoader = delegate(int i, string name) { Action make; if (m_scenes.TryGetValue(name, out make)) make(); };
        Host.Scene(delegate
        {
            m_gm = NewGameManager(2f);
            m_gm.m_isEnableAd = true;
            GameObject go = m_gm.gameObject;
            Level[] levels = new Level[BuildLevels.Length - 1];
            for (int i = 1; i < BuildLevels.Length; i++)
                levels[i - 1] = new Level { levelName = BuildLevels[i], levelId = i, levelType = i == 6 || i == 7 ? LevelType.Game : LevelType.Menu };
            m_gm.m_gameLevels = levels;
            m_gm.m_gameLevelIDs = new int[] { 6, 7 };
            m_gm.m_StartLevel = a_startLevel;
            m_gm.m_MainMenuLevelName = "4_MainMenu_v6";
            m_gm.m_LoadingLevelName = "5_Loading";
            go.GetComponentInChildren<GUIManager>().m_checkpointDisplayTime = 2f;
            m_gm.m_PauseUICamera = Child(go, "PauseUICamera").AddComponent<Camera>();

            // Pause pages: 1 pause (resume, checkpoint, restart, options, quit) and 5 the confirmation.
            m_pause = new PageMenu(go, "PauseScreen", 9);
            PausePage pause = m_pause.Page<PausePage>(1, 1, 2, 3, 4, 5);
            pause.m_confirmationPage = m_pause.Page<GeneralConfirmationPage>(5, 1, 2);
            PauseUIPageController ctrl = m_pause.Finish<PauseUIPageController>();
            ctrl.m_pageParent = ctrl.gameObject;
            ctrl.m_resumeButton = m_pause.Button(1, 1);
            ctrl.m_checkpointButton = m_pause.Button(1, 2);
            ctrl.m_restartLevelButton = m_pause.Button(1, 3);
            ctrl.m_optionsButton = m_pause.Button(1, 4);
            ctrl.m_quitButton = m_pause.Button(1, 5);
            ctrl.restartButtonState = Height(m_pause.Button(1, 3));
            ctrl.optionsButtonState = Height(m_pause.Button(1, 4));
            ctrl.quitButtonState = Height(m_pause.Button(1, 5));
            ctrl.m_menuSources = new AudioSource[0];
            ctrl.m_pauseBG = go.AddComponent<AudioSource>();
            ctrl.m_dyingSfx = go.AddComponent<AudioSource>();
            m_gm.m_pauseScreen = ctrl;
        });
    }

    /// <summary>A level's manager object: its LevelManager subclass, UI camera and sound manager.</summary>
    static T LevelObject<T>(string a_name) where T : LevelManager
    {
        GameObject go = new GameObject(a_name);
        T level = go.AddComponent<T>();
        level.levelName = a_name;
        level.m_levelUICamera = Child(go, "UICamera").AddComponent<Camera>();
        level.soundManager = go.AddComponent<HypeSoundManager>();
        return level;
    }

    /// <summary>A game level: GameLevel with PC input and a GameplayManager whose sequences are
    /// 1 (2 s), 2 (checkpoint, saved, 5 s), 3 (level end, 5 s), and for branching 4 (2 s) and 5 (a
    /// cutscene with no actors, which ends inside its start).</summary>
    TestLevelManager GameLevelScene(string a_name, string a_next)
    {
        TestLevelManager level = LevelObject<TestLevelManager>(a_name);
        level.m_nextLevel = a_next;
        level.m_inputManager = level.gameObject.AddComponent<PCInputManager>();
        GameplayManager gpm = level.gameObject.AddComponent<GameplayManager>();
        gpm.m_Sequences = new Sequence[] { Seq<Lvl1_Seq1>(level, 1), Seq<Lvl1_Seq2>(level, 2), Seq<Lvl1_Seq2>(level, 3), Seq<Lvl1_Seq1>(level, 4), Seq<LevelCutscene>(level, 5) };
        gpm.m_Sequences[1].m_Sequence.m_isCheckpoint = gpm.m_Sequences[1].m_Sequence.m_isSaveable = true;
        gpm.m_Sequences[2].m_Sequence.m_isLevelEndSequence = true;
        gpm.sequenceListener += delegate(int id, GameplaySequenceChangeType type) { m_seqChanges.Add(id + " " + type); };
        return level;
    }

    static Sequence Seq<T>(LevelManager a_level, int a_id) where T : GameSequence
    {
        GameObject go = Child(a_level.gameObject, "Sequence" + a_id);
        return new Sequence { m_SequenceId = a_id, m_Sequence = go.AddComponent<T>(), m_SequenceObj = go };
    }

    /// <summary>The main menu: pages 1 main (continue, story, options, link, quit), 2 options (sound,
    /// controls, credits, back), 3 sound, 4 controls, 6 credits, 7 story (levels 1-6, back) and 10 the
    /// quit confirmation.</summary>
    void MainMenu(bool a_lite)
    {
        MainMenuScreen6 screen = LevelObject<MainMenuScreen6>("4_MainMenu_v6");
        screen.mainMenuSound = screen.gameObject.AddComponent<AudioSource>();
        screen.webLinkButtons = new OpenWebLinkOnTouch[0];
        screen.isLiteVersion = a_lite;
        m_menu = new PageMenu(screen.gameObject, "Pages", 8);
        MainMenuFullPage main = m_menu.Page<MainMenuFullPage>(1, 0, 1, 2, 3, 4);
        main.m_URLLink = "http://example.com/more-games";
        main.webLinkButtons = new OpenWebLinkOnTouch[0];
        main.m_continueButton = m_menu.Button(1, 0);
        main.m_playButton = m_menu.Button(1, 1);
        main.m_optionsButton = m_menu.Button(1, 2);
        main.m_moreGamesButton = m_menu.Button(1, 3);
        main.m_quitButton = m_menu.Button(1, 4);
        main.playButtonState = Height(main.m_playButton);
        main.optionsButtonState = Height(main.m_optionsButton);
        main.moreGamesButtonState = Height(main.m_moreGamesButton);
        main.quitButtonState = Height(main.m_quitButton);
        main.confirmationPage = m_menu.Page<GeneralConfirmationPage>(10, 1, 2);
        m_menu.Page<MainMenuOptionsPage>(2, 1, 2, 3, 4);
        MainMenuSoundPage sound = m_menu.Page<MainMenuSoundPage>(3, 1);
        sound.m_sfxSlider = Child(sound.gameObject, "Sfx").AddComponent<DragObjectSfx>();
        sound.m_sfxSlider.m_Object = sound.m_sfxSlider.transform;
        sound.m_sfxSlider.uiCamera = m_menu.Cam;
        sound.m_bgSlider = Child(sound.gameObject, "Bg").AddComponent<DragObjectBg>();
        sound.m_bgSlider.m_Object = sound.m_bgSlider.transform;
        sound.m_bgSlider.uiCamera = m_menu.Cam;
        m_menu.Page<MainMenuControlsPage>(4, 1, 2, 3).m_controlsCamera = Child(screen.gameObject, "ControlsCamera").AddComponent<Camera>();
        m_menu.Page<MainMenuCreditsPage>(6, 1).creditsRoll = Child(screen.gameObject, "CreditsCamera").AddComponent<Camera>().gameObject.AddComponent<CameraRoll>();
        MainMenuStoryPage story = m_menu.Page<MainMenuStoryPage>(7, 1, 2, 3, 4, 5, 6, 7);
        story.m_levelButtons = new UIPageButton[6];
        story.m_levelButtonRenderers = new Renderer[6];
        story.m_levelButtonDisabled = new Texture2D[6];
        for (int i = 0; i < 6; i++)
        {
            story.m_levelButtons[i] = m_menu.Button(7, i + 1).GetComponent<UIPageButton>();
            story.m_levelButtonRenderers[i] = m_menu.Button(7, i + 1).AddComponent<MeshRenderer>();
            story.m_levelButtonDisabled[i] = new Texture2D(8, 8) { name = "locked" + (i + 1) };
        }
        story.validButtonAudio = story.gameObject.AddComponent<AudioSource>();
        story.invalidButtonAudio = story.gameObject.AddComponent<AudioSource>();
        screen.m_mainMenuController = m_menu.Finish<UIPageController>();
    }

    /// <summary>A page-flip menu as its scene holds it: the controller, its pages and their buttons,
    /// colliders on the menu's layer set out in a grid in front of the menu camera.</summary>
    class PageMenu
    {
        public readonly GameObject Root;
        public readonly Camera Cam;
        readonly int m_layer;
        readonly List<UIPageIndex> m_pages = new List<UIPageIndex>();
        readonly Dictionary<int, GameObject> m_buttons = new Dictionary<int, GameObject>();

        public PageMenu(GameObject a_parent, string a_name, int a_layer)
        {
            Root = Child(a_parent, a_name);
            Cam = Child(a_parent, a_name + "Camera").AddComponent<Camera>();
            m_layer = a_layer;
        }

        public T Page<T>(int a_id, params int[] a_buttonIds) where T : UIPage
        {
            T page = Child(Root, typeof(T).Name).AddComponent<T>();
            page.m_pageButtons = new UIPageButtonHolder[a_buttonIds.Length];
            for (int i = 0; i < a_buttonIds.Length; i++)
            {
                int n = m_buttons.Count;
                GameObject b = Child(Root, "Button" + a_id + "_" + a_buttonIds[i]);
                b.transform.position = new Vector3(-6f + 1.5f * (n % 9), -4f + 1.5f * (n / 9), 10f);
                b.layer = m_layer;
                b.AddComponent<BoxCollider>();
                UIPageButton button = b.AddComponent<UIPageButton>();
                button.m_playAnim = false;
                page.m_pageButtons[i] = new UIPageButtonHolder { m_buttonId = a_buttonIds[i], m_button = button };
                m_buttons[a_id * 100 + a_buttonIds[i]] = b;
            }
            m_pages.Add(new UIPageIndex { m_Id = a_id, m_page = page });
            return page;
        }

        public GameObject Button(int a_page, int a_id) { return m_buttons[a_page * 100 + a_id]; }

        /// <summary>The page's turn about y: 0 shown, 110 set aside, 210 (-150) hidden.</summary>
        public float Turn(int a_page) { return (float)Math.Round(m_pages.Find(p => p.m_Id == a_page).m_page.transform.eulerAngles.y); }

        /// <summary>The controller goes on last, so the pages wake before it turns its children off.</summary>
        public T Finish<T>() where T : UIPageController
        {
            T ctrl = Root.AddComponent<T>();
            ctrl.m_pages = m_pages.ToArray();
            ctrl.m_startPage = 1;
            ctrl.m_pauseCamera = Cam;
            ctrl.m_pauseLayer = 1 << m_layer;
            return ctrl;
        }

        /// <summary>Taps the button where the menu camera shows it and runs the frames of the tap.</summary>
        public void Click(int a_page, int a_id)
        {
            Vector3 p = Cam.WorldToScreenPoint(Button(a_page, a_id).transform.position);
            Host.Tap(p.x, p.y);
            Host.Frame();
            Host.Frame();
        }
    }

    /// <summary>A button state vector that keeps the button at its own height.</summary>
    static Vector2 Height(GameObject a_button) { float y = a_button.transform.localPosition.y; return new Vector2(y, y); }

    static void NoExceptions() { Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Exceptions)); }

    static T Current<T>() where T : LevelManager { return GameManager.levelManager as T; }

    static int CurrentSequence { get { return Current<GameLevel>().m_gameplayMgr.currentSequenceId; } }

    static string SavePath { get { return Path.Combine(Application.persistentDataPath, "Don2AutoSaveFile.save"); } }

    // ------------------------------------------------------------------ boot and level moves

    [Fact]
    public void BootLoadsStartLevelAndMovesFadeLoadAndHandOverLevelData()
    {
        GlowScript bloom = null;
        m_scenes["Shooting_v39"] += delegate { EffectsManager fx = new GameObject("Effects").AddComponent<EffectsManager>(); fx.m_bloom = bloom = fx.gameObject.AddComponent<GlowScript>(); };
        Boot(6);
        Host.Run(2.2f);
        Assert.Equal("Shooting_v39", Application.loadedLevelName);
        Assert.True(bloom == null);   // the level's EffectsManager removed its bloom
        Assert.NotNull(GameManager.fadeManager);
        Assert.NotNull(GameManager.saveManager);
        Assert.NotNull(GameManager.guiManager);
        Assert.NotNull(GameManager.settingsManager);
        Assert.Same(Current<GameLevel>().m_inputManager, GameManager.inputManager);
        Assert.Equal(1, CurrentSequence);
        Assert.False(File.Exists(SavePath));   // a start by build index saves nothing

        // Level complete: a fade to black of m_fadeLength, then the next level loads; entering a game level saves and unlocks it.
        m_gm.OnLevelComplete("6_2_Driving_v13");
        Host.Run(1f);
        Assert.Equal("Shooting_v39", Application.loadedLevelName);
        Host.Run(0.7f);
        Assert.Equal("6_2_Driving_v13", Application.loadedLevelName);
        Assert.True(File.Exists(SavePath));
        Assert.Equal(2, GameManager.saveManager.unlockedLevel);
        Assert.Equal("6_2_Driving_v13", GameManager.saveManager.GetGameSaveData().m_levelName);
        Host.Run(2.2f);
        Assert.Equal(1, CurrentSequence);

        // A move with level data starts the new level manager at the data's sequence; unlocks never go back.
        LevelData data = new LevelData();
        data.m_SequenceId = 3;
        m_gm.MoveToLevel("Shooting_v39", data);
        Host.Run(2.2f);
        Assert.Equal("Shooting_v39", Application.loadedLevelName);
        Assert.Equal(3, CurrentSequence);
        Assert.Equal(2, GameManager.saveManager.unlockedLevel);

        // Restart reloads the same level from its start; quit fades to the main menu.
        m_gm.RestartLevel(null);
        Host.Run(4.3f);
        Assert.Equal("Shooting_v39", Application.loadedLevelName);
        Assert.Equal(1, CurrentSequence);
        m_gm.QuitLevel();
        Host.Run(2.2f);   // RestartLevel left the fade length at 2 s
        Assert.Equal("4_MainMenu_v6", Application.loadedLevelName);
        Assert.IsType<MainMenuScreen6>(GameManager.levelManager);
        NoExceptions();
    }

    // ------------------------------------------------------------------ front-end screens

    /// <summary>A full-screen front-end level: its screen script and the GUITexture it stretches.</summary>
    T FrontEnd<T>(string a_name) where T : MenuLevel
    {
        T screen = LevelObject<T>(a_name);
        screen.gameObject.AddComponent<GUITexture>();
        return screen;
    }

    [Fact]
    public void FrontEndScreensMoveOnToTheirNextLevels()
    {
        m_scenes["0_Profile"] = delegate { FrontEnd<ProfileScreen>("0_Profile"); };
        m_scenes["1_Splash"] = delegate { FrontEnd<SplashScreen>("1_Splash"); };
        m_scenes["3_IntroMovie"] = delegate { FrontEnd<IntroMovieScreen>("3_IntroMovie").m_nextLevel = "2_UnitySplash"; };
        m_scenes["2_UnitySplash"] = delegate { FrontEnd<UnitySplashScreen>("2_UnitySplash"); };
        m_scenes["3_Disclaimer"] = delegate { FrontEnd<DisclaimerScreen>("3_Disclaimer").m_disclaimerText = new Texture2D(512, 64); };
        Boot(10);
        List<string> visited = new List<string>();
        for (int i = 0; i < 40 * 30 && visited.Count < 6; i++)
        {
            Host.Frame();
            if (visited.Count == 0 || visited[visited.Count - 1] != Application.loadedLevelName)
                visited.Add(Application.loadedLevelName);
        }
        Assert.Equal(new[] { "0_Profile", "1_Splash", "3_IntroMovie", "2_UnitySplash", "3_Disclaimer", "4_MainMenu_v6" }, visited);
        NoExceptions();
    }

    // ------------------------------------------------------------------ save data

    [Fact]
    public void SaveFileKeepsProgressCheckpointAndVolumesAndContinueResumesIt()
    {
        Boot(5);
        Host.Run(2.1f);
        Assert.False(m_menu.Button(1, 0).active);          // no save yet: no Continue
        m_menu.Click(1, 2);
        m_menu.Click(2, 1);                                 // sound page
        HypeSoundManager.BG_VOLUME = 0.25f;                 // as its sliders set them
        HypeSoundManager.SFX_VOLUME = 0.5f;
        m_menu.Click(3, 1);                                 // leaving it saves the volumes
        m_menu.Click(2, 4);
        m_menu.Click(1, 1);
        m_menu.Click(7, 1);                                 // story level 1
        Host.Run(1.6f + 4.1f);                              // fade, load, sequence 1, then checkpoint 2 (saved)
        Assert.Equal(2, CurrentSequence);
        Assert.Equal(2, GameManager.saveManager.GetGameSaveData().m_levelData.m_SequenceId);

        // The next run of the game reads the same file in persistentDataPath.
        Host.Reset();
        HypeSoundManager.BG_VOLUME = HypeSoundManager.SFX_VOLUME = 1f;
        Boot(5);
        Host.Run(2.1f);
        Assert.Equal(0.25f, HypeSoundManager.BG_VOLUME);
        Assert.Equal(0.5f, HypeSoundManager.SFX_VOLUME);
        Assert.Equal(1, GameManager.saveManager.unlockedLevel);
        Assert.True(m_menu.Button(1, 0).active);           // Continue
        m_menu.Click(1, 0);
        Host.Run(1.6f + 2.1f);
        Assert.Equal("Shooting_v39", Application.loadedLevelName);
        Assert.Equal(2, CurrentSequence);                   // resumed at the checkpoint
        NoExceptions();
    }

    // ------------------------------------------------------------------ menus

    [Fact]
    public void MainMenuPagesFlipOnClicksAndSendTheirActions()
    {
        Boot(5);
        Host.Run(3.2f);                                     // the menu's first page has turned in
        Assert.Equal(0f, m_menu.Turn(1));
        m_menu.Click(1, 3);                                 // link: the browser opens, the page stays
        Assert.Contains(Host.Log, l => l.Contains("http://example.com/more-games"));
        m_menu.Click(1, 2);                                 // options
        Host.Run(1.1f);
        Assert.Equal(110f, m_menu.Turn(1));
        Assert.Equal(0f, m_menu.Turn(2));
        m_menu.Click(2, 1);                                 // sound, and back
        m_menu.Click(3, 1);
        Host.Run(1.1f);
        Assert.Equal(210f, m_menu.Turn(3));
        Assert.Equal(0f, m_menu.Turn(2));
        m_menu.Click(2, 2);                                 // controls, and back
        m_menu.Click(4, 3);
        m_menu.Click(2, 3);                                 // credits roll while their page shows
        Camera roll = GameObject.Find("CreditsCamera").camera;
        Assert.True(roll.enabled);
        m_menu.Click(6, 1);
        Assert.False(roll.enabled);
        m_menu.Click(2, 4);                                 // back to the main page
        m_menu.Click(1, 4);                                 // quit asks first; no goes back
        m_menu.Click(10, 1);
        Host.Run(1.1f);
        Assert.Equal(0f, m_menu.Turn(1));
        Assert.False(Host.QuitRequested);
        m_menu.Click(1, 4);
        m_menu.Click(10, 2);                                // yes quits
        Assert.True(Host.QuitRequested);
        NoExceptions();
    }

    [Fact]
    public void StoryPageRefusesLockedLevelsAndTheLiteVersionItsLevels()
    {
        m_scenes["4_MainMenu_v6"] = delegate { MainMenu(true); };
        Boot(6);
        Host.Frame();
        m_gm.MoveToLevel("6_2_Driving_v13");                // unlocks level 2
        Host.Frame();
        m_gm.MoveToLevel("4_MainMenu_v6");
        Host.Run(2.1f);
        m_menu.Click(1, 1);
        Assert.Equal("locked3", m_menu.Button(7, 3).renderer.material.mainTexture.name);
        Assert.Null(m_menu.Button(7, 2).renderer.material.mainTexture);
        m_menu.Click(7, 3);                                 // locked: refused, the page stays
        Host.Run(1.1f);
        Assert.Equal(0f, m_menu.Turn(7));
        m_menu.Click(7, 2);                                 // unlocked, but not in the lite version
        Host.Run(3f);
        Assert.Equal("4_MainMenu_v6", Application.loadedLevelName);
        NoExceptions();
    }

    // ------------------------------------------------------------------ pause and end of level

    void PressPause()
    {
        Host.Key(KeyCode.P);
        Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void PauseStopsTimeAndTheEndMenuRestartsCheckpointOrLevelOrQuits()
    {
        Boot(6);
        Host.Run(4.2f);                                     // sequence 2, the checkpoint, runs
        PressPause();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(m_gm.isPause && m_gm.m_pauseScreen.isDisplayed);
        Assert.True(m_pause.Button(1, 1).active);          // resume offered
        Host.Run(6f);
        Assert.Equal(2, CurrentSequence);                   // its 5 s wait stood still
        m_pause.Click(1, 1);                                // resume
        Assert.Equal(1f, Time.timeScale);
        Assert.False(m_gm.isPause);
        Host.Run(1.1f);
        Assert.False(m_gm.m_pauseScreen.isDisplayed);

        // A failed sequence ends the level: the end menu comes after m_showEndScreenDelay, without resume.
        Current<GameLevel>().m_gameplayMgr.SequenceResult(false);
        Host.Run(3.1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(m_gm.m_pauseScreen.isDisplayed);
        Assert.False(m_pause.Button(1, 1).active);
        m_pause.Click(1, 2);                                // restart checkpoint, confirmed
        m_pause.Click(5, 2);
        Host.Run(4.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(2, CurrentSequence);

        PressPause();
        m_pause.Click(1, 3);                                // restart level, confirmed
        m_pause.Click(5, 2);
        Host.Run(4.2f);
        Assert.Equal(1, CurrentSequence);

        PressPause();
        m_pause.Click(1, 5);                                // quit, confirmed
        m_pause.Click(5, 2);
        Host.Run(2.2f);
        Assert.Equal("4_MainMenu_v6", Application.loadedLevelName);
        NoExceptions();
    }

    // ------------------------------------------------------------------ fades and the HUD overlay

    [Fact]
    public void FadesRunOverTheirLengthAndTheHudDrawsOnlyWhenEnabledAndNotPaused()
    {
        Boot(6);
        Host.Run(4f);                                       // the level's own fades are over
        FadeManager fade = GameManager.fadeManager;
        List<FadeType> done = new List<FadeType>();
        fade.StartFade(FadeType.FadeIn, done.Add);
        Host.Run(0.75f);
        GUITexture cover = fade.transform.Find("Fader").guiTexture;
        Assert.InRange(cover.color.a, 0.45f, 0.55f);
        Assert.Empty(done);
        Host.Run(0.8f);
        Assert.Equal(1f, cover.color.a);
        Assert.Equal(new[] { FadeType.FadeIn }, done);
        fade.StartFade(FadeType.FadeOut, done.Add);
        Host.Run(1.6f);
        Assert.Equal(new[] { FadeType.FadeIn, FadeType.FadeOut }, done);
        Assert.Null(fade.transform.Find("Fader"));          // uncovered: the fader is gone
        List<FadeType> first = new List<FadeType>(), queued = new List<FadeType>();
        fade.StartFade(FadeType.FadeIn, first.Add);
        Host.Run(0.5f);
        fade.StartFade(FadeType.FadeOut, queued.Add);       // waits for the fade in, then runs with its own handler
        Host.Run(4f);
        Assert.Equal(new[] { FadeType.FadeIn }, first);
        Assert.Equal(new[] { FadeType.FadeOut }, queued);
        Assert.Null(fade.transform.Find("Fader"));
        fade.ShowBlackScreen();
        fade.ShowBlackScreen();                             // shown twice, hidden once: no black camera is left
        fade.HideBlackScreen();
        Host.Frame();
        Assert.Null(GameObject.Find("DeathBlack"));

        GUIManager gui = GameManager.guiManager;
        int hud = 0, messages = 0;
        gui.DrawGUI += delegate { hud++; };
        gui.DrawMessages += delegate { messages++; };
        Host.Frame();
        Assert.Equal(0, hud);                               // messages draw even while the HUD is off
        Assert.Equal(1, messages);
        gui.Enabled = true;
        Host.Frame();
        Assert.Equal(1, hud);
        m_gm.isPause = true;
        Host.Frame();
        Assert.Equal(1, hud);
        Assert.Equal(2, messages);
    }

    [Fact]
    public void TutorialMessagesShowInTurnAndEachSwitchesItsOwnEndObjects()
    {
        Boot(6);
        Host.Run(4f);                                       // in the level
        TutorialMassageManager tut = new GameObject("tutorials").AddComponent<TutorialMassageManager>();
        tut.tutorialText = tut.gameObject.AddComponent<TutorialText>();
        TutorialMassageManagerLevel2 tut2 = new GameObject("tutorials2").AddComponent<TutorialMassageManagerLevel2>();
        tut2.tutorialText = tut2.gameObject.AddComponent<TutorialTextLevel2>();
        tut.message = new[] { new UIMessage(), new UIMessage() };
        tut2.message = new[] { new UIMessageLevel2(), new UIMessageLevel2() };
        for (int i = 0; i < 2; i++)
        {
            tut.message[i].messagePath = tut2.message[i].messagePath = "Tutorial" + i;
            tut.message[i].fadeTime = tut2.message[i].fadeTime = 0.2f;
            tut.message[i].blinker = new UIMessageBlinker();
            tut2.message[i].blinker = new UIMessageBlinkerLevel2[0];
        }
        // The first message of each queue switches objects at its end; the second switches none.
        GameObject[] ends = { new GameObject("on"), new GameObject("off"), new GameObject("on2"), new GameObject("off2") };
        ends[0].active = ends[2].active = false;
        tut.message[0].enableWithMsgEnd = ends[0];
        tut.message[0].disableWithMsgEnd = ends[1];
        tut2.message[0].enableWithMsgEnd = ends[2];
        tut2.message[0].disableWithMsgEnd = ends[3];
        tut.AddMessage(0);
        tut.AddMessage(1);
        tut2.AddMessage(0);
        tut2.AddMessage(1);
        Host.Run(4f);
        Assert.Empty(tut.messageList);
        Assert.Empty(tut2.messageList);
        Assert.Equal(new[] { true, false, true, false }, Array.ConvertAll(ends, a_end => a_end.active));
    }

    // ------------------------------------------------------------------ sequences

    [Fact]
    public void GameplayManagerRunsCheckpointsBranchesAndTheLevelEndAndTellsItsListener()
    {
        Boot(6);
        Host.Run(4.2f);
        GameplayManager gpm = Current<GameLevel>().m_gameplayMgr;
        Assert.Equal(2, gpm.currentSequenceId);
        Assert.Equal(2, gpm.CheckpointSequenceData.m_SequenceId);
        Assert.Contains("Texture: checkpoint", Host.GuiDrawn);
        gpm.SequenceBranch(4);                              // 2 waits while branch 4 runs 2 s
        Host.Run(2.1f);
        Assert.Equal(2, gpm.currentSequenceId);
        gpm.SequenceBranch(5);                              // 5 ends inside its start: 2 resumes
        Host.Run(3f + 5f + 1.6f);                           // 2 ends, 3 ends the level: fade to the next level
        Assert.Equal("6_2_Driving_v13", Application.loadedLevelName);
        Assert.Equal(new[] { "1 Start", "1 End", "2 Start", "2 Push", "4 Start", "4 End", "2 Pop", "2 Push", "5 Start", "5 End", "2 Pop", "2 End", "3 Start", "3 End" }, m_seqChanges);
        NoExceptions();
    }

    // ------------------------------------------------------------------ cutscene and quicktime sequences

    /// <summary>A level's cutscene script: notes its events and moves on when the cutscene ends.</summary>
    public class LevelCutscene : CutsceneSequence
    {
        public readonly List<int> m_events = new List<int>();
        protected override void OnCutsceneEvent(int a_eventId) { m_events.Add(a_eventId); }
        protected override void OnCutsceneEnd() { m_gmpyManager.SequenceResult(true); }
        public override void SequenceStartFromScratch(UnityEngine.Object a_gameData) { }
        public override void SequencePause() { }
        public override void SequenceResume() { }
        public override void TriggerSequenceEnd(bool a_result) { }
    }

    static Animation Actor(GameObject a_parent, string a_name, AnimationClip a_clip)
    {
        Animation anim = Child(a_parent, a_name).AddComponent<Animation>();
        anim.AddClip(a_clip, a_clip.name);
        return anim;
    }

    /// <summary>A level whose sequence 1 is a cutscene (one actor and the camera, an event at 0.5 s) and
    /// sequence 2 a quicktime event (hold Space within 1 s: success leads through a 0.5 s transition to
    /// end state 2, failure to end state 3), 3 and 4 comic panels (the level's intro and a later one) from
    /// the level's CP bundle, with the player's and the camera's provider controllers.</summary>
    void SequenceKindsLevel()
    {
        TestLevelManager level = LevelObject<TestLevelManager>("Shooting_v39");
        level.m_inputManager = level.gameObject.AddComponent<PCInputManager>();
        GameObject player = Child(level.gameObject, "Player");
        player.AddComponent<BoxCollider>();
        player.AddComponent<Rigidbody>().isKinematic = true;
        CarController pc = player.AddComponent<CarController>();
        GameObject motor = Child(level.gameObject, "PlayerMotor");
        motor.AddComponent<CharacterController>();
        TPSController._state = new PlayerState { m_headLookController = player.AddComponent<HeadLookController>(), m_locomotion = player.AddComponent<LegAnimator>(), m_motor = motor.AddComponent<PlayerCharacterMotor>() };
        CameraController cc = Child(level.gameObject, "GameCamera").AddComponent<CameraController>();
        cc.m_gameCamera = cc.gameObject.AddComponent<Camera>();
        cc.m_player = pc;
        pc.m_camController = cc;
        ProviderController providers = level.gameObject.AddComponent<ProviderController>();
        providers.m_player = pc;
        providers.m_camera = cc;
        providers.m_DefaultPlayerProvider = player.AddComponent<DeathPlayerProvider>();
        providers.m_DefaultCameraProvider = cc.gameObject.AddComponent<InactiveCameraProvider>();

        GameplayManager gpm = level.gameObject.AddComponent<GameplayManager>();
        gpm.m_Sequences = new Sequence[] { Seq<LevelCutscene>(level, 1), Seq<TestQTESequence>(level, 2), Seq<Lvl6_2_Seq1>(level, 3), Seq<Lvl6_5_Seq2>(level, 4) };
        LevelCutscene cutscene = (LevelCutscene)gpm.m_Sequences[0].m_Sequence;
        cutscene.m_type = CutsceneType.Multiple;
        cutscene.m_CutsceneActors = new CutsceneActor[] { new CutsceneActor { m_ActorMotion = new AnimationClip { name = "talk" } } };
        cutscene.m_CutsceneActors[0].m_Actor = Actor(cutscene.gameObject, "Actor", cutscene.m_CutsceneActors[0].m_ActorMotion).gameObject;
        cutscene.m_Camera = new CutsceneCamera { m_ActorMotion = new AnimationClip { name = "pan" } };
        cutscene.m_Camera.m_Actor = Actor(cutscene.gameObject, "CameraActor", cutscene.m_Camera.m_ActorMotion).gameObject;
        cutscene.m_Camera.m_CameraParent = cutscene.m_Camera.m_Actor;
        cutscene.m_CutsceneEvents = new CutsceneEvent[] { new CutsceneEvent { m_time = 0.5f, m_eventId = 7 } };
        TPSCutsceneProvider hide = player.AddComponent<TPSCutsceneProvider>();
        hide.playerRenderer = player.AddComponent<MeshRenderer>();
        cutscene.m_cutscenePlayerProvider = hide;
        cutscene.m_cutsceneCameraProvider = cc.gameObject.AddComponent<CutsceneCameraProvider>();

        Lvl6_2_Seq1 intro = (Lvl6_2_Seq1)gpm.m_Sequences[2].m_Sequence;
        intro.comicPanelName = "Panel_Intro";
        intro.ComicPannelAudio = intro.gameObject.AddComponent<AudioSource>();
        intro.comicPanelAudioClip = new AudioClip();
        Lvl6_5_Seq2 later = (Lvl6_5_Seq2)gpm.m_Sequences[3].m_Sequence;
        later.comicPanelName = "Panel_Later";
        later.m_comicPanelAudio = later.gameObject.AddComponent<AudioSource>();
        ComicPanelCameraProvider panelCamera = cc.gameObject.AddComponent<ComicPanelCameraProvider>();
        foreach (ComicPanelSequence panel in new ComicPanelSequence[] { intro, later })
        {
            panel.m_comicpanelPlayerProvider = hide;
            panel.m_comicpanelCameraProvider = panelCamera;
            panel.m_deleteSequenceScriptOnEnd = false;      // kept: its clean-up waits out a fade
        }

        TestQTESequence qte = (TestQTESequence)gpm.m_Sequences[1].m_Sequence;
        qte._player = new QuicktimeActor { m_actor = player, m_actorAnim = player.AddComponent<Animation>() };
        qte._actors = new QuicktimeActor[0];
        QuicktimeTransition win = new QuicktimeTransition { m_id = 1, m_time = 0.5f, _playerAnim = new AnimationClip { name = "kick" }, _actorAnim = new AnimationClip[0], _seqRef = qte };
        QuicktimeTransition lose = new QuicktimeTransition { m_id = 2, m_time = 0.5f, _playerAnim = new AnimationClip { name = "fall" }, _actorAnim = new AnimationClip[0], _seqRef = qte };
        qte.m_transitions = new QuicktimeTransition[] { win, lose };
        qte.m_states = new QuicktimeState[]
        {
            new QuicktimeState { m_id = 1, m_type = QuicktimeStateType.Input, m_buttonToPress = KeyCode.Space, m_timeToWait = 1f, _success = 2, _successTransition = win, _failure = 3, _failureTransition = lose, _seqRef = qte },
            new QuicktimeState { m_id = 2, m_type = QuicktimeStateType.End, _seqRef = qte },
            new QuicktimeState { m_id = 3, m_type = QuicktimeStateType.End, _seqRef = qte },
        };
        qte.startState = qte.m_states[0];
        GameObject trigger = Child(level.gameObject, "QTETrigger");
        trigger.transform.position = new Vector3(20f, 0f, 0f);
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        trigger.AddComponent<QTETrigger>().m_seqRef = qte;
        gpm.sequenceListener += delegate(int id, GameplaySequenceChangeType type) { m_seqChanges.Add(id + " " + type); };
    }

    [Fact]
    public void CutsceneQuicktimeAndComicPanelSequencesPlayAndFinish()
    {
        m_scenes["Shooting_v39"] = SequenceKindsLevel;
        Host.SetScreenSize(960, 640);                       // 3:2, a panel's x scale of 1.125
        Boot(6);
        m_gm.m_gameLevels[5].CPAssetBundleName = "CP_Level1.unity3d";
        File.WriteAllBytes(Path.Combine(DataPath, "CP_Level1.unity3d"), new byte[] { 1, 2, 3 });
        LoadingProgress.m_savePath = "file://" + Application.persistentDataPath + "/";
        Host.Run(2.2f);                                     // the cutscene takes the player and the camera
        CameraController cc = UnityEngine.Object.FindObjectOfType(typeof(CameraController)) as CameraController;
        Assert.IsType<CutsceneCameraProvider>(cc.CurrentProvider);
        Assert.False(GameObject.Find("Player").renderer.enabled);
        LevelCutscene cutscene = UnityEngine.Object.FindObjectOfType(typeof(LevelCutscene)) as LevelCutscene;
        Host.Run(1.2f);                                     // its 1 s clips end: defaults back, quicktime next
        Assert.Equal(new[] { 7 }, cutscene.m_events);
        Assert.IsType<InactiveCameraProvider>(cc.CurrentProvider);
        Assert.True(GameObject.Find("Player").renderer.enabled);
        Assert.Equal(2, CurrentSequence);

        GameObject player = GameObject.Find("Player");
        player.transform.position = new Vector3(20f, 0f, 0f);   // into the quicktime trigger
        Host.Frame();
        Host.KeyDown(KeyCode.Q);                            // start it
        Host.Frame();
        Host.KeyDown(KeyCode.Space);                        // and hold the prompt key
        Host.Run(1.7f);
        Assert.IsType<QTEPlayerProvider>(player.GetComponent<CarController>().CurrentProvider);
        Assert.Contains("Entered transition : 1", Host.Log);
        Assert.Equal("Entered state : 2", Host.Log.FindLast(l => l.StartsWith("Entered state")));

        GameplayManager gpm = Current<GameLevel>().m_gameplayMgr;
        gpm.SequenceBranch(3);                              // the comic panel: black while its bundle loads
        Assert.NotNull(GameObject.Find("DeathBlack"));
        Host.Frame();
        Host.Frame();
        GameObject panel = GameObject.Find("Panel_Intro(Clone)");
        Assert.Null(GameObject.Find("DeathBlack"));
        Assert.Equal(new Vector3(1.125f, 1.125f, 1f), panel.transform.localScale);
        Assert.True(panel.animation.IsPlaying("Panel_Intro"));
        Assert.IsType<ComicPanelCameraProvider>(cc.CurrentProvider);
        Host.Run(0.9f);
        Assert.Equal(3, CurrentSequence);
        Host.Run(0.2f + 1.6f);                              // its 1 s clip ends, then a fade's wait to clean up
        Assert.True(panel == null);
        Assert.IsType<InactiveCameraProvider>(cc.CurrentProvider);
        m_gm.m_gameLevels[5].CPAssetBundleName = "CP_Missing.unity3d";   // never downloaded: the panel is skipped
        gpm.SequenceBranch(4);
        Host.Frame();
        Host.Frame();
        Assert.Null(GameObject.Find("DeathBlack"));
        Assert.Equal(2, CurrentSequence);                   // its own end went back to 2
        Host.Run(1.6f);                                     // its clean-up waits out a fade
        m_gm.m_gameLevels[5].CPAssetBundleName = "CP_Level1.unity3d";
        gpm.SequenceBranch(4);
        Host.Frame();
        Host.Frame();
        Host.Key(KeyCode.L);                                // L skips the panel
        Host.Frame();
        Assert.Equal(new[] { "1 Start", "1 End", "2 Start", "2 Push", "3 Start", "3 End", "2 Pop", "2 Push", "4 Start", "4 End", "2 Pop", "2 Push", "4 Start", "4 End", "2 Pop" }, m_seqChanges);
        NoExceptions();
    }

    // ------------------------------------------------------------------ credits and buy-full-version

    [Fact]
    public void CreditsClearTheSaveAndLeaveOnATouchAndBuyFullVersionLeavesOnlyByItsButton()
    {
        m_scenes["8_Credits"] = delegate
        {
            EndCreditsScreen credits = LevelObject<EndCreditsScreen>("8_Credits");
            credits.m_cameraRoll = Child(credits.gameObject, "CreditsCamera").AddComponent<Camera>().gameObject.AddComponent<CameraRoll>();
        };
        m_scenes["3_Disclaimer"] = delegate { FrontEnd<DisclaimerScreen>("3_Disclaimer").m_disclaimerText = new Texture2D(512, 64); };
        m_scenes["9_BuyFull"] = delegate
        {
            BuyFullVersionScreen screen = LevelObject<BuyFullVersionScreen>("9_BuyFull");
            screen.gameObject.AddComponent<TouchInputProvider>().m_camera = screen.m_levelUICamera;
            GameObject button = Child(screen.gameObject, "MainMenuButton");
            button.transform.position = new Vector3(0f, 0f, 10f);
            button.AddComponent<BoxCollider>();
            button.AddComponent<GotoMainMenu>();
        };
        Boot(6);
        Host.Frame();
        m_gm.MoveToLevel("6_2_Driving_v13");
        Host.Frame();
        Assert.True(GameManager.saveManager.isGameSavePresent);
        m_gm.OnLevelComplete("8_Credits");
        Host.Run(1.6f + 2.1f);
        Assert.False(GameManager.saveManager.isGameSavePresent);
        Host.Tap(512, 384);                                 // a touch leaves the credits
        Host.Run(1.7f);
        Assert.Equal("3_Disclaimer", Application.loadedLevelName);

        m_gm.MoveToLevel("9_BuyFull");
        Host.Run(5f);
        Assert.Equal("9_BuyFull", Application.loadedLevelName);   // its timer leads nowhere
        Host.Tap(512, 384);
        Host.Run(1.7f);
        Assert.Equal("4_MainMenu_v6", Application.loadedLevelName);
        NoExceptions();
    }
}
