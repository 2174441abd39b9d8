// The start: does the host's part that Unity's player and the game's scenes would do. It creates
// the first scene's objects (the GameManager with its managers and inspector values), registers the
// build settings' level list and a loader that creates each level's manager objects, then runs
// frames. Lines on stdin become input: "tap X Y", "drag X1 Y1 X2 Y2", "key NAME", "wait SECONDS",
// "quit".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>The build settings' level list; a level's levelId is its index here.</summary>
    public static readonly string[] Levels = { "0_Boot", "1_Splash", "3_Disclaimer", "4_MainMenu_v6",
        "Shooting_v39", "6_2_Driving_v13", "6_3_Prison_v5", "Shooting_v31" };

    /// <summary>The game levels, in story order (m_gameLevelIDs).</summary>
    static readonly int[] GameLevelIds = { 4, 5, 6, 7 };

    /// <summary>The layer of the menus' page buttons.</summary>
    const int MenuLayer = 8;

    /// <summary>The layer of the volume sliders' knobs.</summary>
    const int SliderLayer = 9;

    /// <summary>Creates the first scene and registers the level list and loader.</summary>
    public static GameManager Boot()
    {
        Host.Levels = Levels;
        Host.LevelLoader = LoadLevel;
        GameManager gm = null;
        Host.Scene(delegate
        {
            GameObject go = new GameObject("GameManager");
            gm = go.AddComponent<GameManager>();
            List<Level> levels = new List<Level>();
            for (int i = 1; i < Levels.Length; i++)
                levels.Add(new Level { levelName = Levels[i], levelId = i, levelType = Array.IndexOf(GameLevelIds, i) >= 0 ? LevelType.Game : LevelType.Menu });
            gm.m_gameLevels = levels.ToArray();
            gm.m_gameLevelIDs = GameLevelIds;
            gm.m_MainMenuLevelName = "4_MainMenu_v6";
            gm.m_LoadingLevelName = "5_Loading";
            gm.m_adAdapter = Child(go, "AdAdapter");
            gm.m_adAdapter.AddComponent<AdWhirlAdapter>();
            Child(go, "FadeManager").AddComponent<FadeManager>();
            Child(go, "SaveManager").AddComponent<SaveManager>();
            GUIManager gui = Child(go, "GUIManager").AddComponent<GUIManager>();
            gui.m_checkpointText = new Texture2D(128, 64) { name = "checkpoint" };
            gm.m_PauseUICamera = Child(go, "PauseUICamera").AddComponent<Camera>();
            gm.m_pauseScreen = PauseScreen(go);
        });
        return gm;
    }

    static GameObject Child(GameObject a_parent, string a_name)
    {
        GameObject go = new GameObject(a_name);
        if (a_parent != null) go.transform.parent = a_parent.transform;
        return go;
    }

    /// <summary>Creates the objects of a level: its manager, UI camera, sound and input managers.</summary>
    static void LoadLevel(int a_index, string a_name)
    {
        switch (a_name)
        {
            case "1_Splash": Level<UnitySplashScreen>(a_name); break;
            case "3_Disclaimer":
                DisclaimerScreen disclaimer = Level<DisclaimerScreen>(a_name);
                disclaimer.m_disclaimerText = new Texture2D(512, 256);
                disclaimer.gameObject.AddComponent<GUITexture>();
                break;
            case "4_MainMenu_v6": MainMenu(a_name); break;
            case "Shooting_v39": GameLevel<LevelManager_6_1>(a_name); break;
            case "6_2_Driving_v13": GameLevel<LevelManager_6_2>(a_name); break;
            case "6_3_Prison_v5": GameLevel<LevelManager_6_3>(a_name); break;
            case "Shooting_v31": GameLevel<LevelManager_6_4>(a_name); break;
        }
    }

    static T Level<T>(string a_name) where T : LevelManager
    {
        GameObject go = new GameObject(a_name);
        T level = go.AddComponent<T>();
        level.levelName = a_name;
        level.m_levelUICamera = Child(go, "UICamera").AddComponent<Camera>();
        level.soundManager = go.AddComponent<HypeSoundManager>();
        level.m_inputManager = go.AddComponent<BlankInputManager>();
        return level;
    }

    static void GameLevel<T>(string a_name) where T : GameLevel
    {
        GameObject go = new GameObject(a_name);
        go.AddComponent<GameplayManager>();
        T level = go.AddComponent<T>();
        level.levelName = a_name;
        level.m_levelUICamera = Child(go, "UICamera").AddComponent<Camera>();
        level.soundManager = go.AddComponent<HypeSoundManager>();
        level.m_inputManager = go.AddComponent<PCInputManager>();
        level.playerRef = new GameObject("Player");
        level.playerRef.tag = "Player";
        level.playerRef.AddComponent<HealthController>();
    }

    /// <summary>The main menu: page 1 (continue, story, options, more games, quit), 2 options, 3 sound,
    /// 4 controls, 6 credits, 7 the story levels 1-6, 8 and 9 the shooting and driving help, 10 the
    /// quit confirmation.</summary>
    static void MainMenu(string a_name)
    {
        MainMenuScreen6 screen = Level<MainMenuScreen6>(a_name);
        screen.mainMenuSound = screen.gameObject.AddComponent<AudioSource>();
        Pages pages = new Pages(screen.gameObject, "MenuPages");
        MainMenuFullPage main = pages.Page<MainMenuFullPage>(1, "Continue", "Story", "Options", "More games", "Quit");
        main.m_continueButton = pages.Button(1, 0);
        main.m_playButton = pages.Button(1, 1);
        main.m_optionsButton = pages.Button(1, 2);
        main.m_moreGamesButton = pages.Button(1, 3);
        main.m_quitButton = pages.Button(1, 4);
        // The buttons stand in one row, so they keep their height when a save shows the continue button.
        main.playButtonState = main.optionsButtonState = main.moreGamesButtonState = main.quitButtonState = new Vector2(4f, 4f);
        main.confirmationPage = pages.Page<GeneralConfirmationPage>(10, null, "No", "Yes");
        MainMenuStoryPage story = pages.Page<MainMenuStoryPage>(7, null, "Level 1", "Level 2", "Level 3", "Level 4", "Level 5", "Level 6");
        story.m_levelButtons = new UIPageButton[6];
        story.m_levelButtonRenderers = new Renderer[6];
        story.m_levelButtonDisabled = new Texture2D[6];
        for (int i = 0; i < 6; i++)
        {
            story.m_levelButtons[i] = pages.Button(7, i + 1).GetComponent<UIPageButton>();
            story.m_levelButtonRenderers[i] = pages.Button(7, i + 1).AddComponent<MeshRenderer>();
            story.m_levelButtonDisabled[i] = new Texture2D(8, 8);
        }
        story.validButtonAudio = story.gameObject.AddComponent<AudioSource>();
        story.invalidButtonAudio = story.gameObject.AddComponent<AudioSource>();
        pages.Page<MainMenuOptionsPage>(2, null, "Sound", "Controls", "Credits", "Back");
        MainMenuSoundPage sound = pages.Page<MainMenuSoundPage>(3, null, "Back");
        pages.Sliders(3, out sound.m_sfxSlider, out sound.m_bgSlider);
        pages.Page<MainMenuControlsPage>(4, null, "Shooting help", "Driving help", "Back").m_controlsCamera = pages.Camera("ControlsCamera");
        pages.Page<MainMenuCreditsPage>(6, null, "Back").creditsRoll = pages.Camera("CreditsCamera").gameObject.AddComponent<CameraRoll>();
        GameObject webLinks = Child(screen.gameObject, "WebLinks");
        MainMenuControlShootingPage shooting = pages.Page<MainMenuControlShootingPage>(8, null, "Back");
        shooting.m_controlsCamera = pages.Camera("ShootingHelpCamera");
        shooting.m_controlsShootingScreen = Child(screen.gameObject, "ShootingHelpScreen");
        shooting.m_webLinks = webLinks;
        MainMenuControlDrivingPage driving = pages.Page<MainMenuControlDrivingPage>(9, null, "Back");
        driving.m_controlsCamera = pages.Camera("DrivingHelpCamera");
        driving.m_controlsDrivingScreen = Child(screen.gameObject, "DrivingHelpScreen");
        driving.m_webLinks = webLinks;
        screen.m_mainMenuController = pages.Finish<UIPageController>();
    }

    /// <summary>The pause screen: page 1 (resume, checkpoint, restart, options, quit), 2 options, 3 sound,
    /// 4 controls, 5 the confirmation, 6 and 7 the shooting and driving help.</summary>
    static PauseUIPageController PauseScreen(GameObject a_gameManager)
    {
        Pages pages = new Pages(a_gameManager, "PauseScreen");
        PausePage pause = pages.Page<PausePage>(1, null, "Resume", "Checkpoint", "Restart", "Options", "Quit");
        pause.m_confirmationPage = pages.Page<GeneralConfirmationPage>(5, null, "No", "Yes");
        pages.Page<PauseOptionsPage>(2, null, "Sound", "Controls", "Back");
        PauseSoundPage sound = pages.Page<PauseSoundPage>(3, null, "Back");
        pages.Sliders(3, out sound.m_sfxSlider, out sound.m_bgSlider);
        pages.Page<PauseControlsPage>(4, null, "Shooting help", "Driving help", "Back").m_controlsCamera = pages.Camera("ControlsCamera");
        PauseControlsShooting shooting = pages.Page<PauseControlsShooting>(6, null, "Back");
        shooting.m_controlsCamera = pages.Camera("ShootingHelpCamera");
        shooting.m_controlsShootingScreen = Child(a_gameManager, "ShootingHelpScreen");
        PauseControlsDriving driving = pages.Page<PauseControlsDriving>(7, null, "Back");
        driving.m_controlsCamera = pages.Camera("DrivingHelpCamera");
        driving.m_controlsDrivingScreen = Child(a_gameManager, "DrivingHelpScreen");
        PauseUIPageController ctrl = pages.Finish<PauseUIPageController>();
        ctrl.m_pageParent = ctrl.gameObject;
        ctrl.m_resumeButton = pages.Button(1, 1);
        ctrl.m_checkpointButton = pages.Button(1, 2);
        ctrl.m_restartLevelButton = pages.Button(1, 3);
        ctrl.m_optionsButton = pages.Button(1, 4);
        ctrl.m_quitButton = pages.Button(1, 5);
        // The buttons stand in one row, so they keep their height with or without the checkpoint button.
        ctrl.restartButtonState = ctrl.optionsButtonState = ctrl.quitButtonState = new Vector2(4f, 4f);
        ctrl.m_pauseBG = a_gameManager.AddComponent<AudioSource>();
        ctrl.m_dyingSfx = a_gameManager.AddComponent<AudioSource>();
        return ctrl;
    }

    /// <summary>A page-flip menu as a scene holds it: the controller, its pages, and their buttons
    /// (colliders on the menu layer) in a row per page in front of the menu camera, and the sound
    /// page's slider knobs in rows of their own.</summary>
    class Pages
    {
        readonly GameObject m_parent;
        readonly GameObject m_root;
        readonly Camera m_camera;
        readonly List<UIPageIndex> m_pages = new List<UIPageIndex>();
        readonly Dictionary<int, GameObject> m_buttons = new Dictionary<int, GameObject>();
        int m_rows;

        public Pages(GameObject a_parent, string a_name)
        {
            m_parent = a_parent;
            m_root = Child(a_parent, a_name);
            m_camera = Child(a_parent, a_name + "Camera").AddComponent<Camera>();
        }

        /// <summary>A page whose buttons are numbered from 0, or from 1 when the first label is null.</summary>
        public T Page<T>(int a_id, params string[] a_labels) where T : UIPage
        {
            T page = Child(m_root, typeof(T).Name).AddComponent<T>();
            List<UIPageButtonHolder> holders = new List<UIPageButtonHolder>();
            for (int i = 0; i < a_labels.Length; i++)
            {
                if (a_labels[i] == null) continue;
                GameObject b = Child(m_root, a_labels[i]);
                b.transform.position = new Vector3(-6f + 2f * i, 4f - 0.9f * m_rows, 10f);
                b.layer = MenuLayer;
                b.AddComponent<BoxCollider>();
                Animation anim = b.AddComponent<Animation>();
                anim.AddClip(new AnimationClip(), "Idle");
                anim.AddClip(new AnimationClip(), "Click");
                UIPageButton button = b.AddComponent<UIPageButton>();
                holders.Add(new UIPageButtonHolder { m_buttonId = i, m_button = button });
                m_buttons[a_id * 100 + i] = b;
                Log(a_id, "button '" + a_labels[i] + "'", b.transform.position);
            }
            m_rows++;
            page.m_pageButtons = holders.ToArray();
            m_pages.Add(new UIPageIndex { m_Id = a_id, m_page = page });
            return page;
        }

        public GameObject Button(int a_page, int a_id) { return m_buttons[a_page * 100 + a_id]; }

        /// <summary>A camera beside the menu, for a page to turn on while it is shown.</summary>
        public Camera Camera(string a_name) { return Child(m_parent, a_name).AddComponent<Camera>(); }

        /// <summary>The sound page's two volume sliders, each a knob in a row of its own that moves
        /// from x = 4 (volume 0) to x = 0 (volume 1); the effects knob plays a sample on release.</summary>
        public void Sliders(int a_page, out DragObjectSfx a_sfx, out DragObjectBg a_bg)
        {
            a_sfx = Knob(a_page, "soundsfx").AddComponent<DragObjectSfx>();
            a_sfx.m_Object = a_sfx.transform;
            a_sfx.uiCamera = m_camera;
            a_sfx.hitLayer = 1 << SliderLayer;
            a_sfx.moveBound = a_sfx.localMoveBound = new Vector2(4f, 0f);
            a_sfx.m_sfxTextSound = a_sfx.gameObject.AddComponent<AudioSource>();
            a_bg = Knob(a_page, "soundbg").AddComponent<DragObjectBg>();
            a_bg.m_Object = a_bg.transform;
            a_bg.uiCamera = m_camera;
            a_bg.hitLayer = 1 << SliderLayer;
            a_bg.moveBound = a_bg.localMoveBound = new Vector2(4f, 0f);
        }

        GameObject Knob(int a_page, string a_tag)
        {
            GameObject knob = Child(m_root, a_tag);
            knob.transform.position = new Vector3(0f, 4f - 0.9f * m_rows++, 10f);
            knob.tag = a_tag;
            knob.layer = SliderLayer;
            knob.AddComponent<BoxCollider>();
            Log(a_page, "slider '" + a_tag + "' volume 0", knob.transform.position + new Vector3(4f, 0f, 0f));
            Log(a_page, "slider '" + a_tag + "' volume 1", knob.transform.position);
            return knob;
        }

        /// <summary>Logs where the menu camera shows a button or knob, in screen pixels.</summary>
        void Log(int a_page, string a_what, Vector3 a_position)
        {
            Vector3 p = m_camera.WorldToScreenPoint(a_position);
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "[start] {0} page {1}: {2} at {3:0} {4:0}", m_root.name, a_page, a_what, p.x, p.y));
        }

        public T Finish<T>() where T : UIPageController
        {
            T ctrl = m_root.AddComponent<T>();
            ctrl.m_pages = m_pages.ToArray();
            ctrl.m_startPage = 1;
            ctrl.m_pauseCamera = m_camera;
            ctrl.m_pauseLayer = 1 << MenuLayer;
            return ctrl;
        }
    }

    /// <summary>Applies one line of input; returns false on "quit".</summary>
    public static bool Command(string a_line)
    {
        string[] words = a_line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "tap":
                Host.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                Host.Run(0.2f);
                break;
            case "drag":
                Vector3 from = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
                Vector3 to = new Vector3(float.Parse(words[3], CultureInfo.InvariantCulture), float.Parse(words[4], CultureInfo.InvariantCulture), 0f);
                Host.Touch(0, from, TouchPhase.Began);
                for (int i = 1; i <= 5; i++) Host.Touch(0, Vector3.Lerp(from, to, i / 5f), TouchPhase.Moved);
                Host.Touch(0, to, TouchPhase.Ended);
                Host.Run(0.4f);
                Debug.Log(string.Format(CultureInfo.InvariantCulture, "[start] volumes: effects {0:0.00}, music {1:0.00}", HypeSoundManager.SFX_VOLUME, HypeSoundManager.BG_VOLUME));
                break;
            case "key":
                KeyCode key;
                if (Enum.TryParse(words[1], true, out key)) Host.Key(key);
                else Host.Key(string.Join(" ", words, 1, words.Length - 1));
                Host.Run(0.2f);
                break;
            case "wait":
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("[start] unknown command: " + a_line);
                break;
        }
        return true;
    }

    /// <summary>Boots the game, then runs frames. Input from a file or pipe: its commands in turn,
    /// then 20 seconds more. Typed input: frames in real time, each command as it comes.</summary>
    public static int Main(string[] args)
    {
        Boot();
        if (Console.IsInputRedirected)
        {
            string line;
            while ((line = Console.ReadLine()) != null && !Host.QuitRequested)
                if (!Command(line)) { Host.Quit(); return 0; }
            Host.Run(20f);
            Host.Quit();
            return 0;
        }
        Queue<string> lines = new Queue<string>();
        Thread reader = new Thread(delegate()
        {
            string typed;
            while ((typed = Console.ReadLine()) != null) lock (lines) lines.Enqueue(typed);
            lock (lines) lines.Enqueue("quit");
        });
        reader.IsBackground = true;
        reader.Start();
        while (!Host.QuitRequested)
        {
            string line = null;
            lock (lines) if (lines.Count > 0) line = lines.Dequeue();
            if (line != null)
            {
                if (!Command(line)) break;
                continue;
            }
            Host.Frame();
            Thread.Sleep((int)(Host.FrameLength * 1000));
        }
        Host.Quit();
        return 0;
    }
}
