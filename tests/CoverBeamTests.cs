using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Assets.CoverSystem.CoverSystem.CoverUser.Detection;
using Assets.CoverSystem.CoverSystem.CoverUser.Enumerations;

/// <summary>Cover and beam walk: the player of level 6_5 on PC input, switched
/// between its default third-person providers and the cover and beam-walk providers.</summary>
public class CoverBeamTests : HostTest
{
    LevelManager_6_5 m_level;
    GameObject m_player;
    TPSController m_tps;
    CameraController m_camera;
    WeaponManager m_weapons;
    Weapon m_gun;

    static T Child<T>(GameObject a_parent, string a_name) where T : Component
    {
        GameObject go = new GameObject(a_name);
        go.transform.parent = a_parent.transform;
        return go.AddComponent<T>();
    }

    static BoxCollider Box(string a_name, Vector3 a_center, Vector3 a_size, bool a_trigger = false)
    {
        BoxCollider box = new GameObject(a_name).AddComponent<BoxCollider>();
        box.transform.position = a_center;
        box.size = a_size;
        box.isTrigger = a_trigger;
        return box;
    }

    /// <summary>The first scene's GameManager (fade, save and GUI children) loads level 6_5 from the level
    /// list; the level holds its manager object (gameplay manager, UI camera, PC input, sound manager)
    /// and the player, whose default providers then take over.</summary>
    void LoadLevelWithPlayer(Vector3 a_at, Action<GameObject, GameObject> a_more)
    {
        Host.Levels = new[] { "Boot", "6_5" };
        Host.LevelLoader = delegate(int a_index, string a_name)
        {
            GameObject go = new GameObject("LevelManager");
            go.AddComponent<GameplayManager>().m_Sequences = new Sequence[0];
            m_level = go.AddComponent<LevelManager_6_5>();
            m_level.levelName = a_name;
            m_level.m_levelUICamera = new GameObject("UICamera").AddComponent<Camera>();
            m_level.m_inputManager = go.AddComponent<PCInputManager>();
            m_level.soundManager = go.AddComponent<HypeSoundManager>();
            m_level.m_showEndScreenDelay = 1e6f;
            BuildPlayer(a_at, a_more);
        };
        Host.Scene(delegate
        {
            GameManager gm = NewGameManager(1e6f);
            gm.m_gameLevels = new[] { new Level { levelId = 0, levelName = "Boot" }, new Level { levelId = 1, levelName = "6_5" } };
            gm.m_StartLevel = 1;
            gm.m_liteVersion = false;
        });
        Host.Frame();
        Host.Frame();
        Assert.IsType<BasePlayerProvider2>(m_tps.CurrentProvider);
    }

    /// <summary>The ground and the player: controller, motor, head look, locomotion, health, a pistol, the
    /// default providers (BasePlayerProvider2, BaseCameraProvider), the camera and the provider controller.
    /// a_more adds the job's own parts to the player and the camera objects.</summary>
    void BuildPlayer(Vector3 a_at, Action<GameObject, GameObject> a_more)
    {
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40));

        m_player = new GameObject("Player");
        m_player.tag = "Player";
        m_player.transform.position = a_at;
        CharacterController cc = m_player.AddComponent<CharacterController>();
        cc.center = new Vector3(0, 1, 0);
        cc.height = 2;
        cc.radius = 0.4f;
        Animation anim = m_player.AddComponent<Animation>();
        m_player.AddComponent<PlayerCharacterMotor>();
        m_player.AddComponent<HeadLookController>();
        m_player.AddComponent<LegAnimator>();
        m_player.AddComponent<AlignmentTracker>();
        m_player.AddComponent<HealthController>();
        m_level.playerRef = m_player;

        GameObject camObject = new GameObject("MainCamera");
        camObject.transform.position = a_at + new Vector3(0, 2, -3);
        Camera cam = camObject.AddComponent<Camera>();
        m_camera = camObject.AddComponent<CameraController>();
        m_camera.m_gameCamera = cam;

        m_gun = Child<Weapon>(m_player, "Pistol");
        m_gun.gunName = "Pistol";
        m_gun.weaponName = WeaponName.Pistol;
        m_gun.weaponType = WeaponType.SECONDARY;
        m_gun.fireMode = FireMode.FULL_AUTO;
        m_gun.fireRate = 10;
        m_gun.burstRate = 1;
        m_gun.fireRange = 50;
        m_gun.clipSize = 12;
        m_gun.totalClips = 3;
        m_gun.m_CamController = m_camera;
        m_gun.gameObject.AddComponent<AudioSource>();
        m_gun.weaponAnims = new WeaponAnimationSet
        {
            m_aimIdle = new MixingAnimationClip { m_animClip = Clip(anim, "PistolAim"), m_mixingTransforms = new Transform[0] },
            m_reload = new MixingAnimationClip { m_animClip = Clip(anim, "PistolReload"), m_mixingTransforms = new Transform[0] },
            m_shoot = new MixingAnimationClip { m_animClip = Clip(anim, "PistolShoot"), m_mixingTransforms = new Transform[0] },
        };
        m_weapons = Child<WeaponManager>(m_player, "Weapons");
        m_weapons.isActive = true;
        m_weapons.m_weaponsDisabled = false;
        m_weapons.m_CamController = m_camera;
        m_weapons.m_Weapons = new[] { m_gun };
        m_weapons.m_weaponsSlots = new[] { new WeaponSlot { m_Weapons = new[] { m_gun }, m_currentWeapon = m_gun, m_Priority = 1, m_SlotSize = 1, m_Type = WeaponType.SECONDARY } };

        BasePlayerProvider2 walk = m_player.AddComponent<BasePlayerProvider2>();
        walk.animSet = new LocomotionAnimationGroup
        {
            idle = Clip(anim, "Idle"), walkF = Clip(anim, "WalkF"), runF = Clip(anim, "RunF"), walkB = Clip(anim, "WalkB"),
            runB = Clip(anim, "RunB"), strafeL = Clip(anim, "StrafeL"), strafeRunL = Clip(anim, "StrafeRunL"),
            strafeR = Clip(anim, "StrafeR"), strafeRunR = Clip(anim, "StrafeRunR"), walkRunBound = 3,
        };
        walk.m_standJumpAnim = Clip(anim, "StandJump");
        walk.m_runJumpAnim = Clip(anim, "RunJump");

        m_tps = m_player.AddComponent<TPSController>();
        m_tps.m_aimTarget = new GameObject("AimTarget").transform;
        m_tps.m_weaponManager = m_weapons;
        m_tps.m_playerTargetHud = new GameObject("Crosshair").AddComponent<BasePlayerTarget>();
        m_tps.m_camController = m_camera;
        m_camera.m_player = m_tps;

        BaseCameraProvider follow = camObject.AddComponent<BaseCameraProvider>();
        follow.target = new GameObject("CameraPivot").transform;
        follow.player = m_player.transform;
        follow.normalDirection = new Vector3(-1, 0, 0.3f);
        follow.normalHeight = 1.6f;
        follow.normalDistance = 3;

        ProviderController providers = new GameObject("Providers").AddComponent<ProviderController>();
        providers.m_player = m_tps;
        providers.m_camera = m_camera;
        providers.m_DefaultPlayerProvider = walk;
        providers.m_DefaultCameraProvider = follow;

        a_more(m_player, camObject);
    }

    CoverPlayerProvider m_cover;
    CoverUser m_user;
    CoverObject m_wall;

    /// <summary>A wall of the given height 3 m ahead of the player, who carries the cover user and the
    /// cover player provider (cover clips, spine for the shoot mix) with the cover camera beside the
    /// default one; pushing the stick toward the wall walks the player up to it and into cover.</summary>
    void EnterCover(float a_wallHeight)
    {
        // The detectors keep the cover objects of the scene they were first built in.
        CoverDetector.ResetCoverObjectsCache();
        LoadLevelWithPlayer(Vector3.zero, delegate(GameObject a_player, GameObject a_camera)
        {
            m_wall = Box("Wall", new Vector3(0, a_wallHeight / 2, 3), new Vector3(6, a_wallHeight, 0.6f)).gameObject.AddComponent<CoverObject>();
            m_user = a_player.AddComponent<CoverUser>();
            m_cover = a_player.AddComponent<CoverPlayerProvider>();
            m_cover.coverEnterTime = 0.2f;
            m_cover.coverExitTime = 0.2f;
            CoverAnimGroup clips = new CoverAnimGroup();
            foreach (FieldInfo f in typeof(CoverAnimGroup).GetFields())
                f.SetValue(clips, Clip(a_player.animation, "Cover" + f.Name));
            m_cover.halfCoverAnims = clips;
            m_cover.fullCoverAnims = clips;
            Transform bone = a_player.transform;
            foreach (string name in new[] { "Main_J", "Root", "Spine1" })
            {
                Transform child = new GameObject(name).transform;
                child.parent = bone;
                bone = child;
            }
            CoverCameraProvider coverCam = a_camera.AddComponent<CoverCameraProvider>();
            coverCam.target = new GameObject("CoverPivot").transform;
            coverCam.player = a_player.transform;
            coverCam.coverNormalDirection = new Vector3(-1, 0, 0.3f);
            coverCam.coverNormalHeight = 1.4f;
            coverCam.coverNormalDistance = 2.5f;
            m_cover.m_CamProvider = coverCam;
        });
        // The settings the cover package's controllers hand to the CoverUser; this player faces the wall.
        m_user.MoveToDistance = 3;
        m_user.MoveToSpeed = 2;
        m_user.ExitDistance = 2;
        m_user.ExitRotationTime = 0.2f;
        m_user.MovementSpeed = 1;
        m_user.PopUpActionTime = 0.2f;
        m_user.PopSidewaysActionTime = 0.2f;
        m_user.GenericPopDistance = 1;
        m_user.AvailableAnimationSet = AvailableAnimationSet.NoAnimations;

        Host.SetAxis("Vertical", 1);
        Host.Run(2);
        Host.SetAxis("Vertical", 0);
        Host.Run(1);
        Assert.Same(m_cover, m_tps.CurrentProvider);
        Assert.IsType<CoverCameraProvider>(m_camera.CurrentProvider);
        Assert.True(m_cover.inCover && TPSController._state.inCover);
        Assert.Same(m_wall, m_user.EnteredCoverObject);
        Assert.InRange(m_player.transform.position.z, 1.8f, 2.35f);
    }

    [Fact]
    public void CoverIsEnteredMovedInPoppedFromAndLeft()
    {
        EnterCover(1.2f);
        Assert.Equal(1.6f, TPSController._state.m_controller.height, 3);

        // Sideways input slides the player along the wall; the walk and the idle after it are of one side.
        Host.SetAxis("Horizontal", 1);
        Host.Run(1);
        Assert.True(m_player.animation.IsPlaying("Coverm_WalkL") && !m_player.animation.IsPlaying("Coverm_WalkR"));
        Host.SetAxis("Horizontal", 0);
        Host.Run(0.5f);
        Assert.True(m_player.animation.IsPlaying("Coverm_IdleL"));
        Assert.InRange(m_player.transform.position.x, 0.5f, 1.5f);
        Assert.InRange(m_player.transform.position.z, 1.8f, 2.35f);

        // Fire1 pops up over the half cover; the pistol fires only once popped out, the body turns with the
        // camera, and release goes back.
        Host.SetButton("Fire1", true);
        Host.Run(1);
        Assert.True(m_cover.poppedOutCover);
        Assert.Equal(PopDirection.Up, m_cover.popDirection);
        Assert.Equal(2f, TPSController._state.m_controller.height, 3);
        Assert.InRange(m_gun.currentRounds, 0, 11);
        float yaw = m_player.transform.eulerAngles.y;
        Host.SetAxis("Mouse X", 1);
        Host.Run(0.5f);
        Host.SetAxis("Mouse X", 0);
        Assert.InRange(Mathf.Repeat(m_player.transform.eulerAngles.y - yaw + 180, 360) - 180, 30, 70);
        Host.SetButton("Fire1", false);
        Host.Run(1);
        Assert.False(m_cover.poppedOutCover || m_gun.fire);
        Assert.Contains("Moved back to cover", Host.Log);

        // Pulling away leaves the cover and gives the player back to the default providers.
        Host.SetAxis("Vertical", -1);
        Host.Run(2.5f);
        Assert.IsType<BasePlayerProvider2>(m_tps.CurrentProvider);
        Assert.IsType<BaseCameraProvider>(m_camera.CurrentProvider);
        Assert.False(TPSController._state.inCover || m_user.InCover);
        Assert.Equal(2f, TPSController._state.m_controller.height, 3);
        Assert.True(m_player.transform.position.z < 1.5f);
    }

    [Fact]
    public void FullCoverPopsOutOnlyPastItsEnd()
    {
        EnterCover(2.5f);
        // Behind the middle of a full cover there is nowhere to pop to.
        Host.SetButton("Fire1", true);
        Host.Run(0.5f);
        Assert.False(m_cover.poppedOutCover || TPSController._state.fire);
        Host.SetButton("Fire1", false);

        // At the wall's right end (x = 3) the player stops, and pops out past it; the collision
        // shape follows the lean to that side.
        Host.SetAxis("Horizontal", 1);
        Host.Run(4);
        Host.SetAxis("Horizontal", 0);
        Host.Run(0.5f);
        Assert.InRange(m_player.transform.position.x, 2.4f, 3);
        Assert.True(m_cover.endOfCover);
        Host.SetButton("Fire1", true);
        Host.Run(1);
        Assert.True(m_cover.poppedOutCover);
        Assert.Equal(0.5f, TPSController._state.m_controller.center.x, 3);
    }

    [Fact]
    public void APillarClearOnBothSidesIsPoppedFromToOneSideAndTheCoverCameraPitchStopsAtItsLimit()
    {
        EnterCover(2.5f);
        m_wall.GetComponent<BoxCollider>().size = new Vector3(0.4f, 2.5f, 0.6f);   // narrower than the player
        Host.SetButton("Fire1", true);
        Host.Run(1);
        Assert.True(m_cover.poppedOutCover);
        Assert.Equal(1f, Mathf.Abs(m_user.ActionDirection.x));
        Host.SetAxis("Mouse Y", 1);                      // the pitch stops at its limit
        Host.Run(2);
        Assert.Equal(-90f, ((CoverCameraProvider)m_camera.CurrentProvider).y);
    }

    [Fact]
    public void CameraPanTriggerPansFromTheCameraWhenThePlayerEntersItOnly()
    {
        CamSpan_TRIGGER_Script span = null;
        iTweenPath path = null;
        LoadLevelWithPlayer(Vector3.zero, delegate(GameObject a_player, GameObject a_camera)
        {
            span = Box("PanTrigger", new Vector3(0, 1, 4), new Vector3(4, 2, 1), true).gameObject.AddComponent<CamSpan_TRIGGER_Script>();
            span.playerCam = a_camera;
            span.m_path = path = new GameObject("PanPath").AddComponent<iTweenPath>();
            path.nodes.Add(new Vector3(0, 3, 8));
            span.m_camViewTarget = new GameObject("PanLook").transform;
            span.disableList = new GameObject[0];
        });
        Box("Crate", new Vector3(0, 1, 4), Vector3.one).gameObject.AddComponent<Rigidbody>();   // lands in the trigger first
        Host.Run(0.2f);
        Assert.Single(path.nodes);
        Assert.IsType<BaseCameraProvider>(m_camera.CurrentProvider);

        Host.SetAxis("Vertical", 1);
        Host.Run(2);
        Assert.IsType<iTweenPathCameraProvider>(m_camera.CurrentProvider);
        Assert.Equal(2, path.nodes.Count);
        Assert.True(span == null);
    }

    BeamWalkProvider m_beam;

    /// <summary>The beam: the approach trigger that switches on its start trigger (the walk's waypoints and
    /// the exit trigger to switch on), the beam-walk player provider with its balance clips and the orbit
    /// camera it uses.</summary>
    void LoadBeamLevel()
    {
        LoadLevelWithPlayer(new Vector3(0, 0, -2), delegate(GameObject a_player, GameObject a_camera)
        {
            Animation anim = a_player.animation;
            foreach (string clip in new[] { "Don_Balence_Idle", "Don_Balence_left", "Don_Balence_Right", "Don_Balence_LeftFall", "Don_Balence_RightFall", "Don_Balence_WalkTogether_trase" })
                Clip(anim, clip);
            m_beam = a_player.AddComponent<BeamWalkProvider>();
            m_beam.speed = 1;
            m_beam.m_footL = a_player.AddComponent<AudioSource>();
            m_beam.m_footR = a_player.AddComponent<AudioSource>();
            BeamCamProvider orbit = a_camera.AddComponent<BeamCamProvider>();
            orbit.target = a_player.transform;
            m_beam.m_CamProvider = orbit;

            BeamWalkExit exit = Box("BeamEnd", new Vector3(0, 1.5f, 4), new Vector3(2, 2, 0.5f), true).gameObject.AddComponent<BeamWalkExit>();
            BirdsFlyWithExplosion birds = new GameObject("Birds").AddComponent<BirdsFlyWithExplosion>();
            birds.gameObject.AddComponent<AudioSource>();
            exit.m_player = m_beam;
            exit.trafficAmbienceSource = new GameObject("Traffic").AddComponent<AudioSource>();
            exit.SourceSoundPlay = birds;
            exit.gameObject.active = false;

            BeamWalkTrigger start = Box("BeamStart", new Vector3(0, 1.5f, 0), new Vector3(2, 2, 0.5f), true).gameObject.AddComponent<BeamWalkTrigger>();
            start.playerCollider = a_player;
            start.beamWaypoints = new[] { new GameObject("Waypoint1").transform, new GameObject("Waypoint2").transform };
            start.beamWaypoints[0].position = new Vector3(0, 0, 3);
            start.beamWaypoints[1].position = new Vector3(0, 0, 12);
            start.playerPos = new GameObject("BeamPose").transform;
            start.camMinMaxLimit = new Vector2(-30, 30);
            start.m_EndTriggerToEnable = exit.gameObject;
            start.m_player = m_beam;
            start.trafficAmbienceSource = exit.trafficAmbienceSource;
            start.SourceSoundPlay = birds;
            start.gameObject.active = false;

            Don_Balance_Walk_TRIGGER_Script approach = Box("BeamApproach", new Vector3(0, 1.5f, -1), new Vector3(2, 2, 0.5f), true).gameObject.AddComponent<Don_Balance_Walk_TRIGGER_Script>();
            approach.m_collider = a_player;
            approach.TriggerToEnable = new[] { start.gameObject };
            approach.TriggerToDisable = new GameObject[0];
        });
        // Walking onto the beam hands the player to the balance walk.
        Host.SetAxis("Vertical", 1);
        for (int i = 0; i < 60 && !(m_tps.CurrentProvider is BeamWalkProvider); i++)
            Host.Frame();
        Host.SetAxis("Vertical", 0);
        Host.Frame();
        Assert.Same(m_beam, m_tps.CurrentProvider);
        Assert.IsType<BeamCamProvider>(m_camera.CurrentProvider);
        Assert.True(m_weapons.isGunHolstered);
        Assert.False(TPSController._state.m_playerTargetHud.isActive);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BeamWalkKeptInBalanceReachesTheEnd()
    {
        LoadBeamLevel();
        // Steering against the sway keeps the pendulum within the walking band until the exit trigger.
        float widest = 0;
        for (int i = 0; i < 400 && m_tps.CurrentProvider is BeamWalkProvider; i++)
        {
            Host.SetAxis("Horizontal", Mathf.Clamp(-m_beam.angularAcceleration - m_beam.anglePendulum, -1, 1));
            Host.Frame();
            widest = Mathf.Max(widest, Mathf.Abs(m_beam.anglePendulum));
        }
        Assert.InRange(widest, 0.05f, 10);
        Assert.False(m_beam.init);
        Assert.IsType<BasePlayerProvider2>(m_tps.CurrentProvider);
        Assert.IsType<BaseCameraProvider>(m_camera.CurrentProvider);
        Assert.False(m_weapons.isGunHolstered);
        Assert.True(TPSController._state.m_playerTargetHud.isActive);
        Assert.InRange(m_player.transform.position.z, 3, 4);
        Assert.Null(GameObject.Find("BeamEnd"));
    }

    [Fact]
    public void BeamWalkLeaningTooFarFallsAndEndsTheLevel()
    {
        LoadBeamLevel();
        Host.Scene(delegate
        {
            BeamDeathFallTrigger death = Box("Abyss", new Vector3(0, -8, 0), new Vector3(20, 2, 20), true).gameObject.AddComponent<BeamDeathFallTrigger>();
            death.m_Collider = m_player.collider;
            death.PlayerDeath = death.gameObject.AddComponent<AudioSource>();
        });
        // Unsteered, the sway grows through the lean band (the meter's init) past the fall angle.
        bool leaned = false;
        for (int i = 0; i < 300 && m_player.transform.position.y > -10; i++)
        {
            Host.Frame();
            leaned |= m_beam.init;
        }
        Assert.True(leaned);
        Assert.True(m_beam.anglePendulum > 20);
        Assert.True(m_player.animation.IsPlaying("Don_Balence_RightFall"));
        Assert.Contains("Player Fell from the Beam!!", Host.Log);
        Assert.True(m_level.hasEnded);
    }
}
