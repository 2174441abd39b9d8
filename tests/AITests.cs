/*
 * Builds small game scenes in code and plays them under the Host to check enemy AI on foot, boss
 * fights, alarm and wave sequences, map markers and explosions end to end. Static helpers assemble
 * the recurring pieces (a player, a soldier, a booted level, an explosive, a camera rig), and
 * Host.Scene builds each scene from them. Host.Run, Host.Frame and RunUntil then advance play, and
 * the assertions read component fields, Host.Log lines and the objects left in the scene. Each
 * test also asserts at least once that Host.Exceptions is empty, so a script that throws during
 * play fails the test even when the asserted outcome holds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Enemy AI on foot, bosses, markers and explosions.</summary>
public class AITests : HostTest
{
    // The stand-in has no floor to stand on, so the bodies in these scenes float.
    public AITests() { Physics.gravity = Vector3.zero; TPSController._state = new PlayerState(); }

    /// <summary>
    /// Creates a named object under parent at a local offset. Parenting comes first because the
    /// parent setter keeps the world position. The new object sits at the origin, so under a parent
    /// at (0, 0, 200) its local position becomes (0, 0, -200) until the next line overwrites it
    /// with local. Setting localPosition before parenting would instead leave the child at that
    /// point in world space.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 local)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = local;
        return go;
    }

    /// <summary>A player with a tall box body, a TargetPoint at head height and the game's HealthController.</summary>
    static GameObject MakePlayer(Vector3 pos)
    {
        GameObject p = new GameObject("player");
        p.tag = "Player";
        p.transform.position = pos;
        // The tall box is what raycasts and triggers find as the player; the laser test's beam at
        // height 1 passes through it.
        p.AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 1f);
        p.AddComponent<HealthController>();
        Child(p, "TargetPoint", Vector3.up).AddComponent<TargetPointBehaviour>();
        return p;
    }

    /// <summary>Boots the GameManager (with its fade, save and GUI children) into one level whose manager object
    /// holds T, the GameplayManager, a UI camera, an input manager and the HypeSoundManager.</summary>
    static T BootLevel<T>(System.Func<Sequence[]> sequences = null, System.Action<T> setup = null) where T : LevelManager
    {
        // The entry's name and id match the second name in Host.Levels and the start level set on
        // the GameManager below.
        Level level = new Level();
        level.levelName = "Level";
        level.levelId = 1;
        Host.Levels = new[] { "Boot", "Level" };
        T lvl = null;
        // The loader callback builds the level's manager object and records the new T in lvl.
        // BootLevel returns lvl as it stands after the run below, so it is still null if the
        // callback has not run by then.
        Host.LevelLoader = (i, name) =>
        {
            GameObject go = new GameObject("LevelManager");
            // sequences is invoked inside the loader, so its sequence objects are created while
            // the level is being built rather than in the test's own scene; with no factory the
            // GameplayManager gets an empty array.
            go.AddComponent<GameplayManager>().m_Sequences = sequences == null ? new Sequence[0] : sequences();
            lvl = go.AddComponent<T>();
            lvl.levelName = name;
            lvl.m_levelUICamera = new GameObject("UICamera").AddComponent<Camera>();
            lvl.m_inputManager = go.AddComponent<BlankInputManager>();
            lvl.soundManager = go.AddComponent<HypeSoundManager>();
            // setup runs last, once every field above is set; the boss test uses it to place its
            // player and navigation arrow on the level manager.
            if (setup != null) setup(lvl);
        };
        Host.Scene(delegate
        {
            GameManager gm = NewGameManager(0.1f);
            gm.m_gameLevels = new[] { level };
            gm.m_StartLevel = 1;
            gm.m_liteVersion = false;
        });
        // 0.2 s of play before lvl is read and handed back.
        Host.Run(0.2f);
        return lvl;
    }

    /// <summary>A thug as a level lays it out: body, animations with AIAnimations, TargetPoint and muzzle.</summary>
    static AIController MakeSoldier(GameObject player, Vector3 pos, params Vector3[] waypoints)
    {
        GameObject s = new GameObject("soldier");
        s.transform.position = pos;
        s.AddComponent<Rigidbody>();
        s.AddComponent<CapsuleCollider>().center = Vector3.up;
        s.AddComponent<AudioSource>();
        Animation anim = s.AddComponent<Animation>();
        AIController ac = s.AddComponent<AIController>();
        AIAnimations names = s.AddComponent<AIAnimations>();
        names.idle = Clip(anim, "idle"); names.walk = Clip(anim, "walk"); names.run = Clip(anim, "run");
        names.fight = Clip(anim, "fire"); names.WalkAim = Clip(anim, "walkAim"); names.IdleAim = Clip(anim, "idleAim");
        names.ReverseRun = Clip(anim, "back"); names.GrenadeThrow = Clip(anim, "throw");
        Child(s, "TargetPoint", Vector3.up).AddComponent<TargetPointBehaviour>();
        Child(s, "SpawnPoint", new Vector3(0f, 1f, 0.5f));
        ac.target = player.transform;
        ac.Player = player;
        ac.AI_type = AIController.AI_Type.THUG1;
        // Hostile from the start and set to patrol; the patrol test checks the waypoint index and
        // the scout state before the player comes into view.
        ac.initialGlobalState = AIController.AI_State.HOSTILE;
        ac.willPatrol = true;
        ac.waypoints = new List<Transform>();
        // Each waypoint gets its own parent object at the origin, so the given vector is both its
        // local and its world position.
        foreach (Vector3 w in waypoints)
            ac.waypoints.Add(Child(new GameObject("wps"), "wp", w).transform);
        ac.ImpactAnimations = new List<AnimationClip>();
        return ac;
    }

    [Fact]
    public void SoldierPatrolsSpotsShootsThrowsGrenadeAndDiesIntoRagdoll()
    {
        GameObject player = null, ragdoll = null, sylvester = null;
        AIController ac = null;
        Host.Scene(delegate
        {
            // The player starts 200 units out, far enough that the first 2.5 s show only the
            // patrol.
            player = MakePlayer(new Vector3(0f, 0f, 200f));
            GameObject spawner = new GameObject("spawner");
            sylvester = new GameObject("SylvesterTrigger");
            // The soldier sits under a SylvesterSpawn that counts one enemy; the final assertion
            // expects that counter's SylvesterTrigger object to be active once that one enemy has
            // died.
            SylvesterSpawn counter = spawner.AddComponent<SylvesterSpawn>();
            counter.NumberOfEnemies = 1;
            counter.SylvesterTrigger = sylvester;
            // Waypoints at (0, 1, 3) and (3, 1, 3); after 2.5 s the soldier is expected to be past
            // the first, with currentWaypoint at 1.
            ac = MakeSoldier(player, Vector3.zero, new Vector3(0f, 1f, 3f), new Vector3(3f, 1f, 3f));
            ac.transform.parent = spawner.transform;
            GameObject grenade = new GameObject("grenade");
            grenade.AddComponent<Rigidbody>();
            // A timeToLive of 100 s outlasts the test, so after the throw exactly one AIGrenade
            // can be counted.
            grenade.AddComponent<AIGrenade>().timeToLive = 100f;
            ac.Grenade = Host.MakePrefab(grenade);
            // With one grenade allowed, the count is expected to reach 0 after the single throw.
            ac.maxGrenadeCount = 1;
            ac.maxGrenadeThrowDelay = 1f;
            ragdoll = new GameObject("ragdoll");
            Child(ragdoll, "hips", Vector3.up).AddComponent<Rigidbody>();
            // The ragdoll prefab has a hips child with a rigidbody; its clone, named
            // ragdoll(Clone), is what the test looks for after the death.
            ac.spawnRagdoll = Host.MakePrefab(ragdoll);
        });

        Host.Run(2.5f);
        Assert.Equal(1, ac.currentWaypoint);                 // walked to the first waypoint, heads for the next
        Assert.IsType<ScoutState>(ac.m_currentState);

        // Puts the player 12 units straight ahead of the soldier; 5 s later the soldier must be in
        // its normal state, have spotted the player, be under 11 units away, have thrown its
        // grenade and have hurt the player.
        player.transform.position = ac.transform.position + ac.transform.forward * 12f;
        Host.Run(5f);
        Assert.IsType<NormalAIState>(ac.m_currentState);
        Assert.True(ac.IsPlayerSpotted());
        Assert.True(Vector3.Distance(ac.transform.position, player.transform.position) < 11f);   // closes in while firing
        Assert.Equal(0, ac.currentGrenadeCount);
        Assert.Single(Object.FindObjectsOfType(typeof(AIGrenade)));  // the thrown grenade
        Assert.True(player.GetComponent<HealthController>().health < 100f);

        Vector3 from = player.transform.position + Vector3.up;
        // The ray runs from one unit above the player's position to one unit above the soldier's,
        // where the soldier's raised capsule stands, and the raycast must report a hit to build
        // the BulletDamage from.
        Ray ray = new Ray(from, ac.transform.position + Vector3.up - from);
        RaycastHit hit;
        Assert.True(Physics.Raycast(ray, out hit, 100f));
        // 150 damage in one bullet; two frames later the soldier object is expected gone, its
        // ragdoll clone present and the spawn counter's trigger active.
        ac.SendMessage("OnBulletHit", new BulletDamage(150f, player, ray, hit, WeaponName.Pistol));
        Host.Frame();
        Host.Frame();
        Assert.True(ac == null);
        Assert.NotNull(GameObject.Find("ragdoll(Clone)"));
        Assert.True(sylvester.active);                        // the death reached the spawn counter above it
        Assert.Empty(Host.Exceptions);
    }
    /// <summary>
    /// Builds an explosive component of type T at pos with a box collider and an inactive fx child;
    /// the barrel and rocket tests hand that child to the component as its explosion object.
    /// </summary>
    static T Blast<T>(string name, Vector3 pos) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.position = pos;
        go.AddComponent<BoxCollider>();
        Child(go, "fx", Vector3.zero).active = false;
        return go.AddComponent<T>();
    }

    [Fact]
    public void BarrelsGrenadesAndRocketsHurtPushAndShake()
    {
        GameObject player = null, crate = null, chained = null;
        BaseCameraProvider cam = null;
        AIController soldier = null;
        // A plain TestLevelManager level is booted before the explosion scene is built.
        BootLevel<TestLevelManager>();
        Host.Scene(delegate
        {
            player = MakePlayer(Vector3.zero);
            cam = new GameObject("camera").AddComponent<BaseCameraProvider>();
            // The provider gets a Camera registered as CameraController.gameCamera and a pivot
            // target; with maxShakeDistance 50 the blasts about 3 units from it fall inside
            // shaking range.
            CameraController.gameCamera = cam.gameObject.AddComponent<Camera>();
            cam.target = new GameObject("pivot").transform;
            cam.maxShakeDistance = 50f;
            crate = new GameObject("crate");
            crate.transform.position = new Vector3(0f, 0f, 6f);
            crate.AddComponent<BoxCollider>();
            crate.AddComponent<Rigidbody>();
            crate.AddComponent<HandleExplosionDamage>();
            // Two barrels, about 3 and 3.6 units from the player, each with radius 5 and damage
            // 30; chained keeps the last one built.
            foreach (Vector3 at in new[] { new Vector3(0f, 0f, 3f), new Vector3(2f, 0f, 3f) })
            {
                BarrelExplosion_Trigger barrel = Blast<BarrelExplosion_Trigger>("barrel", at);
                barrel.explosion = barrel.transform.Find("fx").gameObject;
                barrel.radius = 5f;
                barrel.damage = 30f;
                barrel.damagedBarrel = new[] { Host.MakePrefab(new GameObject("wreck")) };
                barrel.m_explosionSound = new AudioClip();
                chained = barrel.gameObject;
            }
            // The grenade lies 3 units behind the player with damage 20 and a 0.5 s timeToLive;
            // health is expected to go from 70 to 50 within the next second of play.
            AIGrenade grenade = Blast<AIGrenade>("grenade", new Vector3(0f, 0f, -3f));
            grenade.gameObject.AddComponent<AudioSource>();
            grenade.timeToLive = 0.5f;
            grenade.explosionRadius = 4f;
            grenade.damage = 20f;
            grenade.spawnPoint = grenade.transform;
            grenade.nearSounds = new[] { new AudioClip() };
            // The soldier at (22, 0, 0) is about 3.2 units from the rocket at (22, 1, -3), inside
            // its radius of 5, while the player is some 22 units from the rocket, so the rocket
            // should cost the player nothing.
            soldier = MakeSoldier(player, new Vector3(22f, 0f, 0f));
            RPGMotor rocket = Blast<RPGMotor>("rocket", new Vector3(22f, 1f, -3f));
            rocket.gameObject.AddComponent<Rigidbody>();
            rocket.explosion = rocket.transform.Find("fx").gameObject;
            rocket.radius = 5f;
            // -1 sets every layer bit in the mask.
            rocket.m_explosionMask = -1;
            rocket.m_explosionSound = new AudioClip();
            // The thrown prop's explosion prefab carries the scene's only Light, so counting Light
            // components later counts its explosions.
            new GameObject("thrown").AddComponent<GrenadeExplode>().explosionPrefab = Host.MakePrefab(new GameObject("boom")).AddComponent<Light>().transform;
        });
        // Initialised only after the scene exists, once its camera and target are in place.
        cam.Initialize(null, null);
        // A 10-point pistol hit on the barrel found by name starts the chain. One frame later the
        // player is expected at 100 - 30 = 70, the last barrel destroyed, one wreck clone per
        // barrel, the crate 3 units from the first barrel moving, and the provider shaking.
        GameObject.Find("barrel").SendMessage("OnBulletHit", new BulletDamage(10f, player, new Ray(), new RaycastHit(), WeaponName.Pistol));
        Host.Frame();
        Assert.Equal(70f, player.GetComponent<HealthController>().health);
        Assert.True(chained == null);                                   // the blast set off the barrel beside it
        Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "wreck(Clone)").Length);   // one wreck per barrel
        Assert.True(crate.rigidbody.velocity.sqrMagnitude > 0f);
        // shake is a private field, so it is read by reflection.
        Assert.True((bool)typeof(BaseCameraProvider).GetField("shake", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cam));

        Host.Run(1f);
        Assert.Equal(50f, player.GetComponent<HealthController>().health);   // the grenade, 3 units away
        Assert.True(soldier == null);                                     // the rocket's blast killed the soldier
        Host.Run(2f);
        Assert.Null(GameObject.Find("grenade"));                          // gone once its blast sound ended
        Assert.Empty(Host.Exceptions);
        // About 4 s have now passed since the first blast (1 + 2 + 1), beyond the 3 s the next
        // assertion counts on; another 1.5 s and the prop itself is expected gone.
        Host.Run(1f);
        Assert.Single(Object.FindObjectsOfType(typeof(Light)));            // the thrown prop blew up once after 3 s
        Host.Run(1.5f);
        Assert.Null(GameObject.Find("thrown"));
    }
    /// <summary>The camera rig of a shooting level: the game camera's controller and the provider switch.</summary>
    static CameraController CameraRig()
    {
        CameraController cc = new GameObject("GameCamera").AddComponent<CameraController>();
        cc.m_gameCamera = cc.gameObject.AddComponent<Camera>();
        cc.m_player = new GameObject("PlayerController").AddComponent<CarController>();
        cc.m_player.enabled = false;                       // the player side has no provider here
        // The ProviderController shares the camera controller and its disabled CarController
        // player and skips its default provider, so the tests can check which provider becomes
        // current.
        ProviderController pc = new GameObject("ProviderController").AddComponent<ProviderController>();
        pc.m_camera = cc;
        pc.m_player = cc.m_player;
        pc.m_startWithDefaultProvider = false;
        return cc;
    }

    /// <summary>
    /// Runs once per catcher. The player starts 200 units out and is then moved to (0, 0, 10), the
    /// spot each catcher covers. That is 10 units in front of the guard at the origin, or inside
    /// the CCTV view box, whose offset (0, -3, 0) from the camera at (0, 3, 10) puts it at (0, 0,
    /// 10), or on the laser from (-5, 1, 10) to (5, 1, 10).
    /// </summary>
    [Theory]
    [InlineData("guard")]
    [InlineData("cctv")]
    [InlineData("laser")]
    public void GuardsCamerasAndLasersRaiseTheAlarmAndTheLevelEndsAsCaught(string catcher)
    {
        LevelManager_6_3 level = BootLevel<LevelManager_6_3>();
        GameObject player = null;
        AlarmLightScript alarm = null;
        CameraController cam = null;
        CCTVcamScript cctv = null;
        SmoothLookAt lamp = null;
        FixedTurretControllerScript turret = null;
        Host.Scene(delegate
        {
            cam = CameraRig();
            player = MakePlayer(new Vector3(0f, 0f, 200f));
            player.AddComponent<Rigidbody>().isKinematic = true;
            alarm = new GameObject("alarm").AddComponent<AlarmLightScript>();
            alarm.tag = "AlarmSystem";
            alarm.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
            alarm.spotLight = Child(alarm.gameObject, "siren light", Vector3.zero);
            if (catcher == "guard")
            {
                AIController guard = MakeSoldier(player, Vector3.zero);
                guard.isGuard = true;
                guard.guardWaitTimer = 0.5f;
                guard.gameObject.AddComponent<CamMoveOnCaughtbyGuardScript>();
            }
            else if (catcher == "cctv")
            {
                cctv = new GameObject("cctv").AddComponent<CCTVcamScript>();
                cctv.transform.position = new Vector3(0f, 3f, 10f);
                cctv.TargetPoint = Child(cctv.gameObject, "TargetPoint", Vector3.zero);
                cctv.camCone = Child(cctv.gameObject, "cone", Vector3.zero);
                cctv.camCollider = Child(cctv.gameObject, "view", new Vector3(0f, -3f, 0f));
                cctv.camCollider.AddComponent<BoxCollider>().isTrigger = true;
                CCTVcolliderScript view = cctv.camCollider.AddComponent<CCTVcolliderScript>();
                view.camObject = cctv;
                view.camTransformDummy = Child(cctv.gameObject, "pan to", Vector3.back).transform;
                // a spotlight sweeping the same spot, and a turret listening for its alarm
                GameObject cone = new GameObject("spotlight cone");
                // The spotlight cone's trigger also sits at (0, 0, 10); its lamp is expected to
                // end up targeting the player, and the turret to be set in motion by the raised
                // alarm.
                cone.transform.position = new Vector3(0f, 0f, 10f);
                cone.AddComponent<BoxCollider>().isTrigger = true;
                SpotLightcolliderScript spot = cone.AddComponent<SpotLightcolliderScript>();
                spot.SystemObject = cctv;
                spot.spotLight = lamp = new GameObject("lamp").AddComponent<SmoothLookAt>();
                turret = new GameObject("turret").AddComponent<FixedTurretControllerScript>();
                turret.gameObject.AddComponent<AudioSource>();
                turret.gunObject = turret.gameObject;
                turret.gunInMotion = false;
                turret.message = "RaiseAlarm";
            }
            else
            {
                LaserBeamScript laser = new GameObject("laser").AddComponent<LaserBeamScript>();
                laser.gameObject.AddComponent<LineRenderer>();
                laser.startPoint = Child(laser.gameObject, "from", new Vector3(-5f, 1f, 10f));
                laser.endPoint = Child(laser.gameObject, "to", new Vector3(5f, 1f, 10f));
            }
        });
        // Half a second with the player far away; only then are the cameras switched on, and the
        // alarm must still be down.
        Host.Run(0.5f);
        if (cctv != null) cctv.SetCanON();                 // the stealth sequence switches the cameras on
        Assert.False(alarm.isAlarmRaised);

        player.transform.position = new Vector3(0f, 0f, 10f);
        // 3 s after the player steps into the covered spot, the alarm must be raised with its
        // light on, the level ended with "Player is Caught" logged and, except for the laser, the
        // camera panning to the catcher.
        Host.Run(3f);
        Assert.True(alarm.isAlarmRaised);
        Assert.True(alarm.spotLight.active);
        Assert.True(level.hasEnded);
        Assert.Contains("Player is Caught", Host.Log);
        if (catcher != "laser")
            Assert.IsType<LerpToTargetInSlowMotion>(cam.CurrentProvider);   // the view pans to whoever caught the player
        if (cctv != null)
        {
            Assert.False(cctv.camInMotion);
            Assert.Same(player.transform, lamp.target);
            Assert.True(turret.gunInMotion);
        }
        Assert.Empty(Host.Exceptions);
    }
    /// <summary>
    /// Builds a wave that brings in the given enemies after delay seconds and enables no extra
    /// objects; each enemy is switched off here and stays hidden until its wave comes.
    /// </summary>
    static AI_Wave_Sequence_Controller.AIWave Wave(float delay, params GameObject[] enemies)
    {
        AI_Wave_Sequence_Controller.AIWave wave = new AI_Wave_Sequence_Controller.AIWave();
        wave.waveDelay = delay;
        wave.EnableObjectsWithWave = new GameObject[0];
        wave.enemySet = new AI_Wave_Sequence_Controller.AIWave.Enemy[enemies.Length];
        for (int i = 0; i < enemies.Length; i++)
        {
            wave.enemySet[i] = new AI_Wave_Sequence_Controller.AIWave.Enemy();
            wave.enemySet[i].aiEnemy = enemies[i];
            enemies[i].active = false;
        }
        return wave;
    }

    [Fact]
    public void TriggerBringsWavesInOrderAndTheLastClearedWaveEndsTheSequence()
    {
        Lvl6_5_Seq12 fight = null, after = null;
        // The level carries two sequences, fight (id 1) and after (id 2); fight is expected active
        // right after boot and to hand over to after once every wave is cleared.
        BootLevel<TestLevelManager>(delegate
        {
            fight = new GameObject("fight").AddComponent<Lvl6_5_Seq12>();
            after = new GameObject("after").AddComponent<Lvl6_5_Seq12>();
            fight.m_enableObjectsOnStart = fight.m_disableObjectsOnEnd = after.m_enableObjectsOnStart = false;
            Sequence one = new Sequence(), two = new Sequence();
            one.m_SequenceId = 1; one.m_Sequence = fight;
            two.m_SequenceId = 2; two.m_Sequence = after;
            return new[] { one, two };
        });
        GameObject player = null, group = null, door = null, a = null, b = null, c = null;
        Host.Scene(delegate
        {
            player = MakePlayer(new Vector3(0f, 0f, -20f));
            player.AddComponent<Rigidbody>().isKinematic = true;
            group = new GameObject("wave group");
            group.AddComponent<AI_Wave_Sequence_Parent>();
            AI_Wave_Sequence_Controller waves = Child(group, "waves", Vector3.zero).AddComponent<AI_Wave_Sequence_Controller>();
            waves.currentSequence = fight;
            waves.shouldEndSequenceOnDone = true;
            door = new GameObject("door");
            waves.EnableObjectsOnDone = new[] { door };
            waves.DisableObjectsOnDone = new GameObject[0];
            // The first wave holds a and b with no delay; the second holds c after 0.5 s.
            waves.aiWaves = new[] { Wave(0f, a = new GameObject("a"), b = new GameObject("b")), Wave(0.5f, c = new GameObject("c")) };
            // The door is switched off and listed in EnableObjectsOnDone, so its final state shows
            // that the waves completed.
            door.active = false;
            GameObject trigger = new GameObject("wave trigger");
            trigger.AddComponent<BoxCollider>().isTrigger = true;
            // The trigger sits at the origin; the player starts 20 units away at (0, 0, -20) and
            // is later moved onto it.
            trigger.AddComponent<AI_Wave_Trigger_Script>().aiWave = group;
        });
        // The whole wave group is switched off after the scene is built; until the player reaches
        // the trigger, a stays off.
        group.SetActiveRecursively(false);
        Host.Run(0.5f);
        Assert.True(fight.m_isActive);
        Assert.False(a.active);

        player.transform.position = Vector3.zero;                        // walks into the trigger
        Host.Run(0.2f);
        Assert.True(a.active && b.active);
        Assert.False(c.active);
        // Passes whether the used trigger has been destroyed or only switched off.
        Assert.False(GameObject.Find("wave trigger") != null && GameObject.Find("wave trigger").active);

        Object.Destroy(a);
        Host.Run(0.3f);
        Assert.False(c.active);                                          // b still stands
        // Destroying b clears the first wave; c, 0.5 s behind it, is still off 0.3 s later and on
        // after a further 0.5 s, 0.8 s in all.
        Object.Destroy(b);
        Host.Run(0.3f);
        Assert.False(c.active);                                          // the next wave's delay
        Host.Run(0.5f);
        Assert.True(c.active);

        // Clearing the last wave: within 3 s the door comes on, the group goes off and the level's
        // sequence passes from fight to after.
        Object.Destroy(c);
        Host.Run(3f);
        Assert.True(door.active);
        Assert.False(group.active);
        Assert.False(fight.m_isActive);
        Assert.True(after.m_isActive);
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void Level5ShooterIdlesAlertsShootsBlindFiresAndDies()
    {
        GameObject player = null, wall = null;
        L5_AI_Controller ai = null;
        Host.Scene(delegate
        {
            player = MakePlayer(new Vector3(3f, 0f, 15f));               // ahead, off the straight line
            GameObject s = new GameObject("shooter");
            s.AddComponent<Rigidbody>();
            s.AddComponent<CapsuleCollider>().center = Vector3.up;
            Animation anim = s.AddComponent<Animation>();
            ai = s.AddComponent<L5_AI_Controller>();
            L5_AI_Animations names = s.AddComponent<L5_AI_Animations>();
            names.idle = Clip(anim, "idle"); names.idleAim = Clip(anim, "idleAim"); names.fight = Clip(anim, "fire");
            Child(s, "TargetPoint", Vector3.up).AddComponent<TargetPointBehaviour>();
            ai.target = player.transform;
            ai.player = player;
            // -1 sets every layer bit, here and for the weapon's hitLayer.
            ai.collidableLayers = -1;
            ai.maxFieldOfView = 120f;
            ai.ImpactAnimations = new List<AnimationClip>();
            GameObject ragdoll = new GameObject("ragdoll");
            Child(ragdoll, "hips", Vector3.up).AddComponent<Rigidbody>();
            ai.ragdoll = Host.MakePrefab(ragdoll);
            GameObject gun = Child(s, "gun", new Vector3(0.3f, 1.2f, 0.5f));
            gun.AddComponent<AudioSource>();
            L5_WeaponController weapon = gun.AddComponent<L5_WeaponController>();
            weapon.aiController = ai;
            weapon.weaponTransformReference = gun.transform;
            weapon.hitLayer = -1;
            weapon.fireRate = 2f;
            weapon.clipSize = 5;
            weapon.totalClips = 1;
            weapon.fireRange = 100f;
            weapon.shootSound = new AudioClip();
            wall = new GameObject("wall");
            // The wall stands 7 units out, 4 wide and 4 tall. The line from the shooter to the
            // player at (3, 0, 15) crosses z = 7 at x of about 1.4, inside the wall's span of -2
            // to 2. The wall starts switched off, so the shooter first has a clear view.
            wall.transform.position = new Vector3(0f, 1f, 7f);
            wall.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 0.2f);
            wall.active = false;

            // A sentry that is not always idle, facing away from the player far behind the shooter.
            GameObject sentry = new GameObject("sentry");
            // The sentry is turned 180 degrees to face -z, with the player far behind it at z 15;
            // with isAlwaysIdle false it is expected to log its Alert state within 0.5 s.
            sentry.transform.position = new Vector3(-20f, 0f, -20f);
            sentry.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            sentry.AddComponent<Rigidbody>();
            Animation sentryAnim = sentry.AddComponent<Animation>();
            L5_AI_Controller sentryAi = sentry.AddComponent<L5_AI_Controller>();
            L5_AI_Animations sentryNames = sentry.AddComponent<L5_AI_Animations>();
            sentryNames.idle = Clip(sentryAnim, "idle"); sentryNames.idleAim = Clip(sentryAnim, "idleAim");
            Child(sentry, "TargetPoint", Vector3.up).AddComponent<TargetPointBehaviour>();
            sentryAi.target = player.transform;
            sentryAi.player = player;
            sentryAi.maxFieldOfView = 180f;
            sentryAi.isAlwaysIdle = false;
        });
        Host.Run(0.5f);
        Assert.Contains("shooter has entered Idle State", Host.Log);
        Assert.Contains("sentry has entered Alert State", Host.Log);
        Assert.Empty(Host.Exceptions);
        Host.Run(5f);
        Assert.Contains("shooter has entered Shooting State", Host.Log);
        Assert.True(player.GetComponent<HealthController>().health < 100f);

        wall.active = true;                                            // the player ducks behind cover
        Host.Run(2f);
        Assert.Contains("shooter has entered Blind Shooting State", Host.Log);
        // After 8 s more behind cover, the whole run must hold exactly two "shooter has entered
        // Alert State" lines.
        Host.Run(8f);
        Assert.Equal(2, Host.Log.FindAll(l => l == "shooter has entered Alert State").Count);

        // 150 damage; 0.1 s later the shooter is expected gone and its ragdoll clone present.
        ai.SendMessage("OnBulletHit", new BulletDamage(150f, player, new Ray(Vector3.zero, Vector3.forward), new RaycastHit(), WeaponName.Pistol));
        Host.Run(0.1f);
        Assert.True(ai == null);
        Assert.NotNull(GameObject.Find("ragdoll(Clone)"));
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void SylvesterShootsReloadsAndDiesAndTheDummiesRunOff()
    {
        GameObject player = null, jabbar = null, dummy = null;
        Ai_Shoot_Reload sylvester = null;
        Host.Scene(delegate
        {
            // The player stands at (0, 0, 10), the same point as the trigger below, so the swap
            // happens without moving him.
            player = MakePlayer(new Vector3(0f, 0f, 10f));
            player.AddComponent<Rigidbody>().isKinematic = true;
            GameObject s = new GameObject("Sylvester");
            s.AddComponent<CapsuleCollider>().center = Vector3.up;
            s.AddComponent<AudioSource>();
            Animation anim = s.AddComponent<Animation>();
            foreach (string clip in new[] { "Syl_ShotGun_Idle", "Syl_ShotGun_Shoot", "Syl_ShotGun_Reload", "Syl_Hitting_Reaction_01" })
                Clip(anim, clip);
            sylvester = s.AddComponent<Ai_Shoot_Reload>();
            sylvester.muzzleFlash = new ParticleEmitter[0];
            sylvester.fireCount = 2;
            sylvester.target = player.transform;
            sylvester.Player = player;
            sylvester.myTargetPoint = Child(s, "TargetPoint", Vector3.up).transform;
            GameObject ragdoll = new GameObject("ragdoll");
            Child(ragdoll, "hips", Vector3.up).AddComponent<Rigidbody>();
            sylvester.spawnRagdoll = Host.MakePrefab(ragdoll);

            // Jabbar and his running double, swapped in by the trigger the player walks into
            jabbar = new GameObject("Jabbar");
            jabbar.transform.position = new Vector3(20f, 0f, 0f);
            dummy = new GameObject("dummy Jabbar");
            Animation run = dummy.AddComponent<Animation>();
            Ai_RunControl runner = dummy.AddComponent<Ai_RunControl>();
            runner.idleAnim = Clip(run, "aim"); runner.idleBreath = Clip(run, "breath"); runner.Run = Clip(run, "run");
            runner.rotationSpeed = 1f;
            runner.Speed = 10f;
            runner.myTargetPointPosition = dummy.transform;
            runner.aimIdleWait = runner.idleWait = 0.5f;
            // The dummy starts switched off at the origin with deactivateSelf set. The test
            // expects it switched off again after its run, with z beyond 12, toward the exit at
            // (20, 0, 15).
            runner.deactivateSelf = true;
            dummy.active = false;
            GameObject trigger = new GameObject("trigger");
            trigger.transform.position = new Vector3(0f, 0f, 10f);
            trigger.AddComponent<BoxCollider>().isTrigger = true;
            Ai_TriggerControl swap = trigger.AddComponent<Ai_TriggerControl>();
            swap.jabbar = jabbar;
            swap.dummyJabbar = dummy;
            swap.jabbarEndPoint = new GameObject("exit").transform;
            swap.jabbarEndPoint.position = new Vector3(20f, 0f, 15f);
            swap.objectToEnable = swap.objectToDisable = new GameObject[0];
        });
        Host.Run(2f);
        Assert.False(jabbar.active);
        Assert.True(dummy.active);
        Assert.True(player.GetComponent<HealthController>().health < 100f);   // the shotgun blasts
        Host.Run(3f);
        Assert.Equal(3, Host.Log.FindAll(l => l == "Syl Shoot").Count);   // two shots, a reload, a shot
        Assert.False(dummy.active);                                        // ran to the exit and vanished
        Assert.True(dummy.transform.position.z > 12f);

        bool told = false;
        // told flips only when OnIsDead is raised, so the death must be announced to subscribers.
        sylvester.OnIsDead += delegate { told = true; };
        Vector3 from = player.transform.position + Vector3.up;
        Ray ray = new Ray(from, sylvester.transform.position + Vector3.up - from);
        RaycastHit hit;
        Physics.Raycast(ray, out hit, 100f);
        // 250 damage in one bullet; 0.1 s later the event must have fired, Sylvester be gone and
        // his ragdoll clone be present.
        sylvester.SendMessage("OnBulletHit", new BulletDamage(250f, player, ray, hit, WeaponName.Pistol));
        Host.Run(0.1f);
        Assert.True(told);
        Assert.True(sylvester == null);
        Assert.NotNull(GameObject.Find("ragdoll(Clone)"));
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void MarkersStandOverTheirTargetsAndPinToTheViewEdgeWhenFar()
    {
        PickUpMarker markers = null;
        Transform car = null, pickup = null, patrol = null;
        Host.Scene(delegate
        {
            markers = new GameObject("markers").AddComponent<PickUpMarker>();
            markers._pickUpMarker = Host.MakePrefab(new GameObject("pickup marker"));
            markers._thugCarMarker = Host.MakePrefab(new GameObject("thug marker"));
            markers._officePatrolMarker = Host.MakePrefab(new GameObject("patrol marker"));
            markers.centerObject = new GameObject("player car").transform;
            // With viewEdgeDist 46 and the centre at the origin, the pickup 10 units away keeps
            // its marker on it. The thug car 100 units out gets its marker pinned at (0, 0, 46).
            // The patrol 30 units away gets a marker parented to it.
            markers.viewEdgeDist = 46f;
            pickup = new GameObject("pickup").transform;
            pickup.position = new Vector3(10f, 0f, 0f);
            car = new GameObject("thug car").transform;
            car.position = new Vector3(0f, 0f, 100f);
            patrol = new GameObject("patrol").transform;
            patrol.position = new Vector3(-30f, 0f, 0f);
        });
        markers.AddMarker(pickup, MarkerType.PICK_UP);
        markers.AddMarker(car, MarkerType.THUG_CAR);
        markers.AddMarker(patrol, MarkerType.OFFICE_PATROL);
        Host.Frame();
        Assert.Equal(new Vector3(10f, 0f, 0f), GameObject.Find("pickup marker(Clone)").transform.position);
        Assert.Equal(new Vector3(0f, 0f, 46f), GameObject.Find("thug marker(Clone)").transform.position);   // pinned to the ring
        Assert.Same(patrol, GameObject.Find("patrol marker(Clone)").transform.parent);

        car.position = new Vector3(0f, 0f, -40f);                         // the thug car comes into view
        // Now the centre is at (0, 0, -60). The car, 20 units away, has its marker back on it. The
        // pickup at (10, 0, 0) is about 60.8 units away, the root of 10 squared plus 60 squared,
        // so its marker is pinned 46 units from the centre, checked to 3 decimals.
        markers.centerObject.position = new Vector3(0f, 0f, -60f);        // the pickup falls behind
        Host.Frame();
        Assert.Equal(car.position, GameObject.Find("thug marker(Clone)").transform.position);
        Assert.Equal(0f, (GameObject.Find("pickup marker(Clone)").transform.position - markers.centerObject.position).magnitude - 46f, 3);
        // Destroying a tracked target and running two frames checks that its marker left behind
        // raises no exception.
        Object.Destroy(car.gameObject);
        Host.Frame();
        Host.Frame();
        Assert.Empty(Host.Exceptions);
    }
    /// <summary>
    /// Steps single frames until done holds or seconds of frame time have passed, then asserts
    /// done, so the test fails right here if the state never came. Stopping on the first frame
    /// where it holds lets the next step act at that moment.
    /// </summary>
    static void RunUntil(System.Func<bool> done, float seconds)
    {
        for (float t = 0f; t < seconds && !done(); t += Host.FrameLength) Host.Frame();
        Assert.True(done());
    }

    [Fact]
    public void TurretBossAttacksPicksUpHoldsThrowsIsOpenedByABlastAndItsDeathEndsTheFight()
    {
        GameObject player = null, snap = null;
        Lvl6_1_Seq16 fight = null;
        BossAIController boss = null;
        TPSController._state.m_weaponManager = new GameObject("weapons").AddComponent<WeaponManager>();
        TPSController._state.m_weaponManager.m_Weapons = new Weapon[0];
        TPSController._state.m_weaponManager.m_weaponsSlots = new WeaponSlot[0];
        TPSController._state.m_playerTargetHud = new GameObject("hud").AddComponent<BasePlayerTarget>();
        TPSController._state.m_playerTargetHud.enabled = false;             // no aiming camera in this scene
        // The single sequence is the boss fight, expected active right after boot; the second
        // delegate places the player at (0, 0, 20) on the level manager, along with a navigation
        // arrow.
        BootLevel<LevelManager_6_1>(delegate
        {
            fight = new GameObject("boss fight").AddComponent<Lvl6_1_Seq16>();
            fight.hasBossFight = true;
            fight.m_enableObjectsOnStart = fight.m_disableObjectsOnEnd = false;
            fight.m_objectsToDeleteOnStart = fight.m_objectsForLayerChange = new GameObject[0];
            fight.m_levelEndWaitTime = 1f;
            fight.a_target = new GameObject("boss arena").transform;
            Sequence one = new Sequence();
            one.m_SequenceId = 1;
            one.m_Sequence = fight;
            return new[] { one };
        }, delegate (LevelManager_6_1 lvl)
        {
            lvl.playerRef = player = MakePlayer(new Vector3(0f, 0f, 20f));
            lvl.navArrow = new GameObject("nav").AddComponent<NavigationArrow>();
            lvl.navArrow.m_navArrow = new GameObject("arrow").transform;
            lvl.navArrow.m_navArrow.gameObject.AddComponent<MeshRenderer>();
        });
        Assert.True(fight.m_isActive);
        Host.Scene(delegate
        {
            GameObject b = new GameObject("boss");
            Animation anim = b.AddComponent<Animation>();
            BossAIAnimations names = b.AddComponent<BossAIAnimations>();
            boss = b.AddComponent<BossAIController>();
            GameObject body = Child(b, "body", Vector3.zero);             // the collider that takes the hits
            body.AddComponent<CapsuleCollider>().center = Vector3.up;
            body.AddComponent<ColliderEffects>().BossController = boss;
            names.attack = Clip(anim, "attack"); names.idle = Clip(anim, "idle"); names.pickup = Clip(anim, "pickup");
            names.Throw = Clip(anim, "throw"); names.vulnerable = Clip(anim, "dazed"); names.death = Clip(anim, "die");
            Child(b, "TargetPoint", Vector3.up).AddComponent<TargetPointBehaviour>();
            Child(b, "SpawnPoint", new Vector3(0f, 1f, 1f));
            boss.throwObjectTransformReference = Child(b, "hand", new Vector3(0.5f, 1.5f, 0.5f)).transform;
            boss.target = player.transform;
            boss.Player = player;
            boss.attackTimer = 2f;
            boss.ImpactAnimations = new List<AnimationClip>();
            boss.healthMeter = new GameObject("health meter").transform;
            boss.healthMeter.gameObject.AddComponent<MeshRenderer>();
            boss.snaptarget = snap = Child(b, "snap", Vector3.up);

            GameObject barrel = new GameObject("barrel");
            barrel.AddComponent<Rigidbody>();
            barrel.AddComponent<SphereCollider>();
            BossBarrelExplosionTrigger blast = barrel.AddComponent<BossBarrelExplosionTrigger>();
            blast.bossController = boss;
            blast.explosion = Child(barrel, "fx", Vector3.zero);
            blast.damagedBarrel = new GameObject[0];
            blast.m_explosionSound = new AudioClip();
            blast.radius = 3f;
            blast.damage = 5f;
            // The boss throws clones of this barrel, whose explosion trigger points back at the
            // boss.
            boss.throwObject = Host.MakePrefab(barrel);

            GameObject gun = Child(b, "turret gun", new Vector3(0f, 1.5f, 1f));
            gun.AddComponent<AudioSource>();
            BossWeaponController weapon = gun.AddComponent<BossWeaponController>();
            weapon.aiController = boss;
            weapon.weaponTransformReference = gun.transform;
            weapon.muzzleFlash = Child(gun, "flash", Vector3.zero).AddComponent<MeshRenderer>();
            weapon.hitLayer = -1;
            weapon.fireRate = 2f;
            weapon.damage = 1f;
            weapon.fireRange = 100f;
            weapon.clipSize = 10;
            weapon.totalClips = 3;
            weapon.burstRate = 1;
            weapon.shootSound = new AudioClip();

            BossDeathCheck death = b.AddComponent<BossDeathCheck>();
            death.m_bossAI = boss;
            death.m_endSequence = fight;
        });
        HealthController health = player.GetComponent<HealthController>();
        // The boss must take the turret within 7 s, and 1.5 s of its fire must hurt the player.
        RunUntil(() => boss.willUseTurret, 7f);                           // spots, threatens, takes the turret
        Host.Run(1.5f);
        Assert.True(health.health < 100f);
        // Then it must pick up a barrel within 7 s, leaving the turret, and within 5 s more throw
        // it and return to the turret, both logged as state entries.
        RunUntil(() => boss.isNowHoldingThrowObject, 7f);                 // picks up a barrel
        Assert.False(boss.willUseTurret);
        RunUntil(() => boss.willUseTurret, 5f);                           // throws it and goes back to the turret
        Assert.Contains("boss has entered Boss Object Throw State", Host.Log);
        Assert.Contains("boss has entered Back To Turret State", Host.Log);

        RunUntil(() => boss.isNowHoldingThrowObject, 10f);
        // On the second pickup the held clone is shot for 10; within a second the boss must be
        // vulnerable with its snap target on.
        GameObject.Find("barrel(Clone)").SendMessage("OnBulletHit", new BulletDamage(10f, player, new Ray(), new RaycastHit(), WeaponName.Pistol));
        RunUntil(() => boss.isVulnerable && snap.active, 1f);           // the blast in his hands dazes him
        Vector3 from = player.transform.position + Vector3.up;
        Ray ray = new Ray(from, boss.transform.position + Vector3.up - from);
        RaycastHit hit;
        Physics.Raycast(ray, out hit, 100f);
        // The ray aims one unit above the boss, at the raised capsule on its body child. The first
        // 60-point hit must leave currentHealth at 40 and lift the meter's _Cutoff above 0.04. The
        // second is more than the 40 left, and the boss must log its Death State.
        hit.collider.SendMessage("OnBulletHit", new BulletDamage(60f, player, ray, hit, WeaponName.Pistol));
        Assert.Equal(40f, boss.currentHealth);
        Assert.True(boss.healthMeter.renderer.material.GetFloat("_Cutoff") > 0.04f);
        hit.collider.SendMessage("OnBulletHit", new BulletDamage(60f, player, ray, hit, WeaponName.Pistol));
        Host.Run(0.2f);
        Assert.Contains("boss has entered Death State", Host.Log);
        Assert.True(fight.m_isActive);
        // 1.5 s covers the fight's 1 s m_levelEndWaitTime; by then the sequence must have ended.
        Host.Run(1.5f);
        Assert.False(fight.m_isActive);                                   // OnBossDead ended the fight's sequence
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void SylvesterRunsInAndKicksBarrelsAtThePlayerAndJabbarsBarFollowsHisHealth()
    {
        GameObject player = null, sylvester = null;
        CameraController cam = null;
        AIController jabbar = null;
        DamageMeter meter = null;
        BootLevel<TestLevelManager>();
        Host.Scene(delegate
        {
            cam = CameraRig();
            player = MakePlayer(new Vector3(0f, 0f, 0f));
            sylvester = new GameObject("Sylvester");
            Animation anim = sylvester.AddComponent<Animation>();
            foreach (string clip in new[] { "Syl_idle", "Syl_Left_Leg_kick_Barralel", "Syl_Right_Leg_kick_Barralel", "Syl_run" })
                Clip(anim, clip);
            // Sylvester starts switched off; within 1 s the controller must have switched him on
            // and made the zoom provider current.
            sylvester.active = false;
            GameObject barrel = new GameObject("kicked barrel");
            barrel.AddComponent<Rigidbody>();
            barrel.AddComponent<SphereCollider>();
            barrel.AddComponent<AudioSource>();
            Barrel_Script roll = barrel.AddComponent<Barrel_Script>();
            roll.force = new Vector3(0f, 0f, -20f);                         // rolls down the street at the player
            roll.explodable = Host.MakePrefab(new GameObject("barrel blast"));
            roll.damage = 10f;
            roll.m_barrelExplosion = new AudioClip();

            Sylvester_Barrel_Throw_Controller kicks = new GameObject("barrel controller").AddComponent<Sylvester_Barrel_Throw_Controller>();
            kicks.sylvester = sylvester;
            kicks.sylvesterSpqwnPosition = new GameObject("spawn").transform;
            kicks.sylvesterSpqwnPosition.position = new Vector3(10f, 0f, 30f);
            kicks.sylvesterPosition = new GameObject("kick spot").transform;
            // He spawns at (10, 0, 30) and must end within 0.2 units of the kick spot at (0, 0,
            // 30), standing idle or having kicked out a barrel within 3 s.
            kicks.sylvesterPosition.position = new Vector3(0f, 0f, 30f);
            kicks.barrel = Host.MakePrefab(barrel);
            kicks.spawnPositionOrder = new[] { Child(sylvester, "left", new Vector3(-0.4f, 0.5f, -1f)), Child(sylvester, "right", new Vector3(0.4f, 0.5f, -1f)) };
            kicks.m_parentSequence = new GameObject("barrel run").AddComponent<Lvl6_1_Seq16>();
            SylvesterZoomCameraProvider zoom = cam.gameObject.AddComponent<SylvesterZoomCameraProvider>();
            zoom.m_target = sylvester.transform;
            zoom.m_cameraPosition = new GameObject("zoom spot").transform;
            kicks.sylvesterZoomProvider = zoom;
            kicks.m_don = new GameObject("Don").transform;
            kicks.m_donSetupPosition = new GameObject("don spot").transform;

            // Jabbar's bar in the vault reads the soldier named jabbar
            jabbar = MakeSoldier(new GameObject("nobody"), new Vector3(100f, 0f, 0f));
            jabbar.maxHealth = 200f;
            jabbar.isUseless = true;
            meter = new GameObject("jabbar bar").AddComponent<DamageMeter>();
            meter.gameObject.AddComponent<MeshRenderer>();
            BossDammageBarControllerScript bar = meter.gameObject.AddComponent<BossDammageBarControllerScript>();
            bar.jabbar = jabbar;
            bar.meter = meter;
        });
        Host.Run(1f);
        Assert.True(sylvester.active);
        Assert.IsType<SylvesterZoomCameraProvider>(cam.CurrentProvider);   // the view zooms on him
        RunUntil(() => sylvester.animation.IsPlaying("Syl_idle") || GameObject.Find("kicked barrel(Clone)") != null, 3f);
        Assert.True(Vector3.Distance(sylvester.transform.position, new Vector3(0f, 0f, 30f)) <= 0.2f);
        RunUntil(() => player.GetComponent<HealthController>().health < 100f, 4f);   // a barrel rolled into the player
        Assert.NotNull(GameObject.Find("barrel blast(Clone)"));

        Assert.Equal(0.04f, meter.renderer.material.GetFloat("_Cutoff"), 3);       // full health, full bar
        // 50 explosion damage leaves three quarters of the health, and the expected _Cutoff moves
        // from 0.04 to 0.25.
        jabbar.SendMessage("OnExplosionHit", new ExplosionDamage(50f, player, Vector3.zero, 1f, 1f));
        Host.Run(0.1f);
        Assert.Equal(0.25f, meter.renderer.material.GetFloat("_Cutoff"), 3);       // 150 of 200 left
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void ChainManagerRespawnsItsEnemyWhenATowerBlastKillsIt()
    {
        GameObject player = null;
        Host.Scene(delegate
        {
            player = MakePlayer(new Vector3(0f, 0f, 200f));
            AIController thug = MakeSoldier(player, Vector3.zero);
            AI_ChainManager_Script chain = new GameObject("chain").AddComponent<AI_ChainManager_Script>();
            // The thug built in this scene becomes the prefab the chain spawns, with one spawn
            // point and a one-waypoint path.
            chain.AiReffList = new[] { Host.MakePrefab(thug.gameObject) };
            chain.spawnPointList = new[] { new GameObject("spawn") };
            WayPointCollection path = new WayPointCollection();
            path.wayPoitns = new List<Transform> { new GameObject("wp").transform };
            chain.WPsetup = new[] { path };
            chain.targetPoint = player.transform;
            chain.player = player;
            chain.aiHolder = chain.transform;
        });
        Host.Run(2.5f);
        AIController first = (AIController)Object.FindObjectOfType(typeof(AIController));
        Assert.NotNull(first);
        Host.Scene(delegate
        {
            // Added in a second scene, an ExplosionForce lists the spawned enemy in
            // killOnExplosion. Within 0.5 s that enemy must be destroyed and exactly one
            // AIController remain.
            ExplosionForce tower = new GameObject("tower blast").AddComponent<ExplosionForce>();
            tower.killOnExplosion = new[] { first.gameObject };
        });
        Host.Run(0.5f);
        Assert.True(first == null);
        Assert.Single(Object.FindObjectsOfType(typeof(AIController)));   // a fresh enemy took its place
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void SoldierOutOfRangeRunsToACoverPointAndTakesCover()
    {
        GameObject player = null;
        AIController ac = null;
        CoverObject wall = null;
        CoverUser user = null;
        Assets.CoverSystem.CoverSystem.CoverUser.Detection.CoverDetector.ResetCoverObjectsCache();
        Host.Scene(delegate
        {
            // About 29.1 units from the soldier at the origin.
            player = MakePlayer(new Vector3(8f, 0f, 28f));               // seen, but beyond firing range
            ac = MakeSoldier(player, Vector3.zero);
            ac.canTakeCover = true;
            // The cover point's layer 9 matches this mask, 1 << 9 = 512.
            ac.coverPointLayer = 1 << 9;
            GameObject point = new GameObject("cover point");
            point.layer = 9;
            point.transform.position = new Vector3(0f, 0f, 3f);
            point.AddComponent<SphereCollider>().radius = 0.3f;
            GameObject ground = new GameObject("ground");
            ground.transform.position = new Vector3(0f, -0.5f, 0f);
            ground.AddComponent<BoxCollider>().size = new Vector3(40f, 1f, 40f);
            wall = new GameObject("low wall").AddComponent<CoverObject>();
            wall.transform.position = new Vector3(0f, 0.6f, 4.2f);
            // The ground box, 40 by 1 by 40 around y = -0.5, has its top at y = 0. The wall, 1.2
            // high around y = 0.6, rises from 0 to 1.2 and spans z 3.9 to 4.5, just past the cover
            // point at z 3.
            wall.gameObject.AddComponent<BoxCollider>().size = new Vector3(2f, 1.2f, 0.6f);
            user = ac.gameObject.AddComponent<CoverUser>();
        });
        // the settings a level hands the cover package once it is awake
        user.MoveToDistance = 3;
        user.MoveToSpeed = 0.1f;
        user.MovementSpeed = 1;
        user.PopUpActionTime = user.PopSidewaysActionTime = 0.2f;
        user.GenericPopDistance = 1;
        user.AvailableAnimationSet = Assets.CoverSystem.CoverSystem.CoverUser.Enumerations.AvailableAnimationSet.NoAnimations;
        // After 4 s the soldier must be in its cover state, in cover and in half-cover mode.
        Host.Run(4f);
        Assert.IsType<CoverAIState>(ac.m_currentState);
        Assert.True(ac.isInCover && ac.isInHalfCoverMode);             // crouched behind the low wall

        // Now about 22.8 units from the origin, the root of 18 squared plus 14 squared; 6 s later
        // the player must have lost health.
        player.transform.position = new Vector3(18f, 0f, 14f);          // comes within range, past the wall
        Host.Run(6f);
        Assert.True(player.GetComponent<HealthController>().health < 100f);   // pops up and fires from cover
        Assert.Empty(Host.Exceptions);
    }
}
