/*
 * Each test builds one gameplay-level scene through PlayerScene, which wires the player, camera,
 * provider controller and level 6-1 together and lets the test add its own weapons, pickups or
 * sequences before the level-loaded message is sent. The tests then drive input through Host axes,
 * buttons and keys, advance time with Host.Run or Host.Frame, and assert on provider swaps, weapon
 * state, hit counts, health, positions and drawn GUI labels. The fields hold the scene's key
 * components so that the helpers and tests share them after PlayerScene has set them. Gun and
 * Shoot read m_player and m_cam, so they must run after PlayerScene has assigned those fields.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The player: providers, third-person run and gun, weapons, pickups, health, turret,
/// QTE and the scripted cameras, run in the scene a gameplay level holds.
/// </summary>
public class PlayerTests : HostTest
{
    /// <summary>Something that can be shot: counts the bullets the weapons send it.</summary>
    public class Target : MonoBehaviour
    {
        /// <summary>
        /// Sum of the damage carried by every bullet message received; hits counts the messages
        /// themselves.
        /// </summary>
        public float damage;
        public int hits;
        /// <summary>
        /// Called by name through the OnBulletHit message; each message adds one hit and the
        /// bullet's damage, so one shot from a Gun of damage 10 gives hits 1 and damage 10.
        /// </summary>
        void OnBulletHit(BulletDamage a_bullet) { hits++; damage += a_bullet.damage; }
    }

    /// <summary>
    /// Assigned inside PlayerScene's scene delegate and read by Gun, Shoot and the tests
    /// afterwards; each test builds a new scene, so these always refer to the latest one.
    /// </summary>
    GameObject m_player;
    TPSController m_tps;
    CameraController m_cam;
    ProviderController m_providers;
    BaseCameraProvider m_follow;
    BasePlayerProvider2 m_walk;
    HealthController m_health;
    LevelManager_6_1 m_level;

    /// <summary>A raycast weapon (its own audio, no trail) on a child of the player.</summary>
    Weapon Gun(WeaponName a_name, WeaponType a_type, FireMode a_mode, int a_clip, float a_rate)
    {
        // Each gun is a separate child named after its weapon, so two guns of the same name, as in
        // the switch test, are still distinct objects.
        Weapon gun = Child(m_player, a_name.ToString()).AddComponent<Weapon>();
        gun.gameObject.AddComponent<AudioSource>();
        gun.gunName = a_name.ToString();
        gun.weaponName = a_name;
        gun.weaponType = a_type;
        gun.fireMode = a_mode;
        // burstRate 1 and damage 10 make each shot one 10-damage hit on a Target; the tests expect
        // totalClips to read 3, not 4, once the scene has loaded.
        gun.burstRate = 1;
        gun.clipSize = a_clip;
        gun.totalClips = 4;
        gun.fireRate = a_rate;
        gun.fireRange = 50;
        gun.damage = 10;
        // Every layer except 8, the layer PlayerScene puts the player on, so the weapon's rays do
        // not stop on the player's own collider.
        gun.hitLayer = ~(1 << 8);
        gun.m_CamController = m_cam;
        gun.weaponTransformReference = gun.transform;
        gun.weaponAnims = new WeaponAnimationSet();
        gun.weaponAnims.m_aimIdle = new MixingAnimationClip();
        gun.weaponAnims.m_reload = new MixingAnimationClip();
        gun.weaponAnims.m_shoot = new MixingAnimationClip();
        // The clips are registered on the player's Animation under weapon-prefixed names such as
        // Pistol_aim, so guns with different names get separate clips.
        gun.weaponAnims.m_aimIdle.m_animClip = Clip(m_player.animation, a_name + "_aim");
        gun.weaponAnims.m_reload.m_animClip = Clip(m_player.animation, a_name + "_reload");
        gun.weaponAnims.m_shoot.m_animClip = Clip(m_player.animation, a_name + "_shoot");
        return gun;
    }

    /// <summary>
    /// a_priority and a_size are copied as given; with no weapons the slot starts with a null
    /// current weapon, which the pickup tests use for a slot the pickup should fill.
    /// </summary>
    static WeaponSlot Slot(WeaponType a_type, int a_priority, int a_size, params Weapon[] a_weapons)
    {
        WeaponSlot slot = new WeaponSlot();
        slot.m_Type = a_type;
        slot.m_Priority = a_priority;
        slot.m_SlotSize = a_size;
        slot.m_Weapons = a_weapons;
        slot.m_currentWeapon = a_weapons.Length > 0 ? a_weapons[0] : null;
        return slot;
    }

    /// <summary>
    /// The scene of a gameplay level: the game manager, level 6-1 (PC input) with the player as
    /// playerRef, a floor, the player (controller, motor, trackers, TPSController, the walk
    /// provider, weapon manager, crosshair, health), the camera with its controller and follow
    /// camera, and the provider controller with those two as defaults. a_extra adds the job's
    /// objects (the player's weapons among them); then the level is loaded and one frame runs.
    /// </summary>
    void PlayerScene(System.Action a_extra = null)
    {
        Host.Scene(delegate
        {
            // The level start delay is set far longer than any test runs, so the timed start never
            // comes due.
            NewGameManager(1e6f);

            // A 200 by 1 by 200 box centred at y −0.5 puts its top face at y 0, so the player
            // starts standing on it at the origin and the run test's grounded check can hold.
            GameObject floor = new GameObject("floor");
            floor.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
            floor.transform.position = new Vector3(0, -0.5f, 0);

            m_player = new GameObject("Player");
            m_player.tag = "Player";
            // Layer 8 is the layer every Gun and the turret leave out of their hit masks.
            m_player.layer = 8;
            // The centre at y 1 lifts the capsule so that, at the controller's default height of
            // 2, its bottom sits on the floor's top at y 0.
            m_player.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
            m_player.AddComponent<PlayerCharacterMotor>();
            m_player.AddComponent<HeadLookController>();
            m_player.AddComponent<LegAnimator>();
            m_player.AddComponent<AlignmentTracker>();
            Animation anim = m_player.AddComponent<Animation>();
            m_health = m_player.AddComponent<HealthController>();
            m_tps = m_player.AddComponent<TPSController>();
            m_tps.m_aimTarget = new GameObject("aim").transform;
            m_tps.m_weaponManager = m_player.AddComponent<WeaponManager>();
            // The manager starts active with empty weapon and slot arrays, so a scene without
            // a_extra still has a weaponless manager; tests replace both arrays inside a_extra
            // before the level loads.
            m_tps.m_weaponManager.isActive = true;
            m_tps.m_weaponManager.m_weaponsDisabled = false;
            m_tps.m_weaponManager.m_Weapons = new Weapon[0];
            m_tps.m_weaponManager.m_weaponsSlots = new WeaponSlot[0];
            m_tps.m_playerTargetHud = m_player.AddComponent<BasePlayerTarget>();
            m_walk = m_player.AddComponent<BasePlayerProvider2>();
            // Every locomotion clip is a blank placeholder added to the player's Animation; only
            // the names and the walk-run bound of 3 differ.
            LocomotionAnimationGroup loco = m_walk.animSet = new LocomotionAnimationGroup();
            loco.walkRunBound = 3;
            loco.idle = Clip(anim, "idle"); loco.walkF = Clip(anim, "walkF"); loco.runF = Clip(anim, "runF");
            loco.walkB = Clip(anim, "walkB"); loco.runB = Clip(anim, "runB"); loco.strafeL = Clip(anim, "strafeL");
            loco.strafeRunL = Clip(anim, "strafeRunL"); loco.strafeR = Clip(anim, "strafeR"); loco.strafeRunR = Clip(anim, "strafeRunR");
            m_walk.m_standJumpAnim = Clip(anim, "standJump");
            m_walk.m_runJumpAnim = Clip(anim, "runJump");
            // An aim delay of 0.2 s is longer than the 0.1 s after which the run test still sees a
            // full clip of 10 rounds.
            m_walk.aimDelay = 0.2f;

            GameObject camGo = new GameObject("Camera");
            camGo.AddComponent<Camera>();
            m_cam = camGo.AddComponent<CameraController>();
            // The camera controller and TPSController hold references to each other, so both must
            // be set before the level loads.
            m_cam.m_player = m_tps;
            m_cam.m_gameCamera = camGo.camera;
            m_tps.m_camController = m_cam;
            m_follow = camGo.AddComponent<BaseCameraProvider>();
            m_follow.target = new GameObject("pivot").transform;
            m_follow.player = m_player.transform;
            // One direction serves both normal and aim views while the distance pulls in from 3 to
            // 1.5 when aiming; the run test expects the camera 1 to 4 m behind the player along z.
            m_follow.normalDirection = m_follow.aimDirection = new Vector3(-1, 0, 0.3f);
            m_follow.normalHeight = m_follow.normalAimHeight = 1.6f;
            m_follow.normalDistance = 3;
            m_follow.normalAimDistance = 1.5f;
            m_follow.maxHeight = 2.5f;
            m_follow.lerpSpeed = 30;

            // The walk and follow providers are the defaults every test expects back after a
            // temporary provider ends or is reverted.
            m_providers = new GameObject("Providers").AddComponent<ProviderController>();
            m_providers.m_player = m_tps;
            m_providers.m_camera = m_cam;
            m_providers.m_DefaultPlayerProvider = m_walk;
            m_providers.m_DefaultCameraProvider = m_follow;

            GameObject lvl = new GameObject("Level");
            // An empty sequence list by default; only the cutscene test fills it with three
            // sequences.
            lvl.AddComponent<GameplayManager>().m_Sequences = new Sequence[0];
            m_level = lvl.AddComponent<LevelManager_6_1>();
            m_level.m_levelUICamera = Child(lvl, "UICamera").AddComponent<Camera>();
            m_level.m_inputManager = lvl.AddComponent<PCInputManager>();
            m_level.soundManager = lvl.AddComponent<HypeSoundManager>();
            // playerRef ties level 6-1 to this player, which the death test relies on when it
            // expects hasEnded; the end-screen delay is likewise pushed past any test's length.
            m_level.playerRef = m_player;
            m_level.m_showEndScreenDelay = 1e6f;
            // a_extra runs last inside the scene, after m_player, m_cam, m_tps, m_walk and m_level
            // exist, so it can call Gun and attach objects to them.
            if (a_extra != null) a_extra();
        });
        // The level list holds a single entry with id 0, matching the index sent with
        // OnLevelWasLoaded, and is set back to null once the message has been handled; the
        // following frame lets the level's components run once before the test starts.
        GameManager.gameManager.m_gameLevels = new Level[] { new Level { levelId = 0, levelName = "level" } };
        GameManager.gameManager.SendMessage("OnLevelWasLoaded", 0);
        GameManager.gameManager.m_gameLevels = null;
        Host.Frame();
    }

    [Fact]
    public void ProvidersStartAsDefaultsSwapOnRequestAndRevert()
    {
        PlayerScene();
        Host.Frame();
        Assert.Same(m_walk, m_tps.CurrentProvider);
        Assert.Same(m_follow, m_cam.CurrentProvider);

        // A request for the death and inactive providers swaps both on the next frame; the death
        // provider is then found as a component on the player, and head look is switched off to
        // effect 0.
        m_providers.RequestChangeProvider(typeof(DeathPlayerProvider), typeof(InactiveCameraProvider));
        Host.Frame();
        DeathPlayerProvider death = m_player.GetComponent<DeathPlayerProvider>();
        Assert.Same(death, m_tps.CurrentProvider);
        Assert.IsType<InactiveCameraProvider>(m_cam.CurrentProvider);
        Assert.Equal(0f, TPSController._state.m_headLookController.effect);

        // Reverting restores both defaults and removes the temporary providers: the death
        // component is destroyed, the inactive camera provider is gone, and head look is back at
        // full effect.
        m_providers.RequestRevertToDefaultProvider();
        Host.Frame();
        Assert.Same(m_walk, m_tps.CurrentProvider);
        Assert.Same(m_follow, m_cam.CurrentProvider);
        Assert.True(death == null);
        Assert.Null(m_cam.GetComponent<InactiveCameraProvider>());
        Assert.Equal(1f, TPSController._state.m_headLookController.effect);
    }

    [Fact]
    public void SticksRunAndTurnThePlayerFire1AimsThenFiresAndTheCameraFollows()
    {
        Weapon pistol = null;
        PlayerScene(delegate
        {
            pistol = Gun(WeaponName.Pistol, WeaponType.SECONDARY, FireMode.FULL_AUTO, 10, 5);
            // Unlike Gun's default, this pistol has no weapon transform reference and carries a
            // trail prefab with a BulletPath, which the test later finds in the scene after
            // firing.
            pistol.weaponTransformReference = null;
            pistol.m_BulletTrail = Host.MakePrefab(new GameObject("trail"));
            pistol.m_BulletTrail.AddComponent<BulletPath>();
            m_tps.m_weaponManager.m_Weapons = new Weapon[] { pistol };
            m_tps.m_weaponManager.m_weaponsSlots = new WeaponSlot[] { Slot(WeaponType.SECONDARY, 1, 1, pistol) };
            // Each foot gets its own AudioSource, so the test can tell the left step, heard after
            // 0.7 s, from the right one, heard after 1.1 s.
            m_walk.m_enableFootstepSound = true;
            m_walk.m_footstepSoundL = new AudioClip();
            m_walk.m_footstepSoundR = new AudioClip();
            m_walk.m_footL = Child(m_player, "footL").AddComponent<AudioSource>();
            m_walk.m_footR = Child(m_player, "footR").AddComponent<AudioSource>();
        });
        Host.SetAxis("Vertical", 1);
        Host.Run(0.7f);
        Assert.True(m_walk.m_footL.isPlaying);
        Assert.False(m_walk.m_footR.isPlaying);
        Host.Run(0.4f);
        Assert.True(m_walk.m_footR.isPlaying);
        Assert.True(TPSController._state.m_motor.grounded);
        // After 1.1 s at full forward input the player must be 3.5 to 5.1 m along z, roughly 3.2
        // to 4.6 m/s, with the follow camera trailing by 1 to 4 m.
        Assert.InRange(m_player.transform.position.z, 3.5f, 5.1f);
        Assert.InRange(m_cam.transform.position.z, m_player.transform.position.z - 4f, m_player.transform.position.z - 1f);

        Host.SetAxis("Vertical", 0);
        // 0.9 s of full Mouse X then 0.5 s with none must leave the yaw at 90 degrees, and the aim
        // target more than 8 m along +x from the camera, the player's new forward.
        Host.SetAxis("Mouse X", 1);
        Host.Run(0.9f);
        Host.SetAxis("Mouse X", 0);
        Host.Run(0.5f);
        Assert.Equal(90f, m_player.transform.eulerAngles.y, 0);
        Vector3 aim = TPSController._state.aimTarget.position - m_cam.transform.position;
        Assert.True(aim.x > 8f, "the aim target lies ahead of the turned camera: " + aim);

        // Holding Fire1 puts the player in aim first; within 0.1 s no round is used, and over the
        // next 0.5 s at 5 rounds a second one to three are gone, leaving 7 to 9 of 10.
        Host.SetButton("Fire1", true);
        Host.Run(0.1f);
        Assert.True(TPSController._state.aim);
        Assert.Equal(10, pistol.currentRounds);
        Host.Run(0.5f);
        Assert.InRange(pistol.currentRounds, 7, 9);
        Assert.NotNull(Object.FindObjectOfType(typeof(BulletPath)));
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>A 6 m wide target 12 m ahead of the player.</summary>
    static Target TargetAhead()
    {
        // A 6 by 6 by 1 box centred at (0, 2, 12) spans x −3 to 3 and y −1 to 5, with its near
        // face at z 11.5, well inside the guns' range of 50.
        GameObject go = new GameObject("target");
        go.AddComponent<BoxCollider>().size = new Vector3(6, 6, 1);
        go.transform.position = new Vector3(0, 2, 12);
        return go.AddComponent<Target>();
    }

    [Fact]
    public void WeaponsFireByModeAndRateReloadSwitchAndHolster()
    {
        Weapon pistol = null, rifle = null;
        Target target = null;
        PlayerScene(delegate
        {
            pistol = Gun(WeaponName.Pistol, WeaponType.SECONDARY, FireMode.SEMI_AUTO, 2, 5);
            rifle = Gun(WeaponName.Rifle, WeaponType.PRIMARY, FireMode.FULL_AUTO, 30, 10);
            m_tps.m_weaponManager.m_Weapons = new Weapon[] { pistol, rifle };
            m_tps.m_weaponManager.m_weaponsSlots = new WeaponSlot[] { Slot(WeaponType.SECONDARY, 1, 1, pistol), Slot(WeaponType.PRIMARY, 2, 1, rifle) };
            target = TargetAhead();
        });
        // After loading, the pistol is the drawn weapon and the undrawn rifle's component is
        // disabled.
        Assert.Same(pistol, m_tps.m_weaponManager.m_currentWeapon);
        Assert.False(rifle.enabled);

        // Semi-auto: one shot per press, however long it is held
        Host.SetButton("Fire1", true);
        Host.Run(1);
        Assert.Equal(1, target.hits);
        Assert.Equal(10f, target.damage);
        // A frame with Fire1 released is needed before the next press counts; that second shot
        // empties the pistol's two-round clip and starts the reload.
        Host.SetButton("Fire1", false);
        Host.Frame();
        Host.SetButton("Fire1", true);
        Host.Run(0.3f);
        Assert.Equal(2, target.hits);
        Host.SetButton("Fire1", false);
        // The emptied clip reloads over the reload clip's length
        Assert.True(pistol.reloading);
        // The reload is still running at 0.5 s and finished by 1.3 s, after which the clip holds
        // its full 2 rounds again.
        Host.Run(0.5f);
        Assert.True(pistol.reloading);
        Host.Run(0.8f);
        Assert.False(pistol.reloading);
        Assert.Equal(2, pistol.currentRounds);

        // Switching to the rifle: full auto at ten rounds a second
        m_tps.m_weaponManager.ToggleWeapon();
        // ToggleWeapon switches at once, with no frame in between, and disables the pistol's
        // component.
        Assert.Same(rifle, m_tps.m_weaponManager.m_currentWeapon);
        Assert.False(pistol.enabled);
        Host.SetButton("Fire1", true);
        Host.Run(1);
        // target.hits still includes the pistol's 2 hits, so subtracting 2 gives the rifle's; for
        // example 9 rifle hits must leave 30 − 9 = 21 rounds, so every rifle round fired must have
        // hit.
        Assert.InRange(target.hits - 2, 7, 10);
        Assert.Equal(30 - (target.hits - 2), rifle.currentRounds);

        // Holstered, nothing fires
        m_tps.m_weaponManager.ToggleHolstering(true);
        // Fire1 is still held from the rifle burst, so hits stop only because of the holster and
        // rise again once the rifle is drawn back.
        int hits = target.hits;
        Host.Run(0.5f);
        Assert.Equal(hits, target.hits);
        Assert.False(rifle.enabled);
        m_tps.m_weaponManager.ToggleHolstering(false);
        Host.Run(0.5f);
        Assert.True(target.hits > hits);
        // Holstering while aiming throws nothing; a redraw keeps the clips; one T press switches once
        Assert.Empty(Host.Exceptions);
        // The rifle started with 4 clips and still has the 3 it had after loading, so neither the
        // burst nor the holster and redraw used a spare clip.
        Assert.Equal(3, rifle.totalClips);
        // With two weapons, T switches from the rifle back to the pistol; a second switch within
        // the 0.2 s would land back on the rifle.
        Host.Key(KeyCode.T);
        Host.Run(0.2f);
        Assert.Same(pistol, m_tps.m_weaponManager.m_currentWeapon);

        // A scripted add and switch to a weapon of the other slot: that slot is drawn
        Weapon newRifle = Gun(WeaponName.Rifle, WeaponType.PRIMARY, FireMode.FULL_AUTO, 30, 10);
        // The new rifle is created after the scene has loaded and given one frame before
        // AddAndSwitchToWeapon, which must draw it at once.
        Host.Frame();
        m_tps.m_weaponManager.AddAndSwitchToWeapon(newRifle);
        Assert.Same(newRifle, m_tps.m_weaponManager.m_currentWeapon);
        Assert.False(pistol.enabled);
    }

    static WeaponPickup Pickup(WeaponName a_weapon, int a_ammo, float a_z)
    {
        // A trigger box 2 by 2 by 4 centred at (0, 1, a_z), spanning z from a_z − 2 to a_z + 2;
        // for a_z 3 that is 1 to 5, for 0 it is −2 to 2 and already overlaps a player at the
        // origin.
        GameObject go = new GameObject(a_weapon + "Pickup");
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(2, 2, 4);
        go.transform.position = new Vector3(0, 1, a_z);
        WeaponPickup pickup = go.AddComponent<WeaponPickup>();
        pickup.pickupData = new WeaponPickupData { m_Id = a_weapon, m_Ammo = a_ammo };
        return pickup;
    }

    [Fact]
    public void PickupsAddAmmoToAHeldWeaponAndOfferANewOneTheHudShows()
    {
        Weapon pistol = null, shotgun = null;
        WeaponPickup ammo = null, newGun = null;
        PlayerScene(delegate
        {
            pistol = Gun(WeaponName.Pistol, WeaponType.SECONDARY, FireMode.SEMI_AUTO, 4, 5);
            shotgun = Gun(WeaponName.Shotgun, WeaponType.PRIMARY, FireMode.SEMI_AUTO, 6, 2);
            WeaponManager weapons = m_tps.m_weaponManager;
            weapons.m_Weapons = new Weapon[] { pistol, shotgun };
            // The primary slot starts empty, so the shotgun is known to the manager but not held;
            // the ammo pickup lies 1 to 5 m ahead and the shotgun pickup 6 to 10 m ahead.
            weapons.m_weaponsSlots = new WeaponSlot[] { Slot(WeaponType.SECONDARY, 1, 1, pistol), Slot(WeaponType.PRIMARY, 2, 1) };
            weapons.m_AutoChangeToWeaponOnPickup = AutoChangeOnPickupType.All;
            weapons.m_pickupManager = m_player.AddComponent<PickupManager>();
            weapons.hud = new GameObject("hud").AddComponent<HudWeapons>();
            ammo = Pickup(WeaponName.Pistol, 8, 3);
            newGun = Pickup(WeaponName.Shotgun, 12, 8);
        });
        Assert.Equal(3, pistol.totalClips);
        Host.SetAxis("Vertical", 1);
        Host.Run(0.4f);
        // The held pistol takes the 8 rounds at once as two clips
        Assert.True(ammo == null);
        Assert.Equal(5, pistol.totalClips);
        Assert.Contains("Label: Pistol 4", Host.GuiDrawn);

        // After 1.6 s of running the player has reached the shotgun pickup; input stops and one
        // frame draws the offer, while the pistol stays held until O is pressed.
        Host.Run(1.2f);
        Host.SetAxis("Vertical", 0);
        Host.Frame();
        Assert.Contains("Label: Pick up Shotgun", Host.GuiDrawn);
        Assert.Same(pistol, m_tps.m_weaponManager.m_currentWeapon);
        // O takes the offered weapon into the empty primary slot and draws it with its full
        // 6-round clip; the pickup is destroyed and its prompt is no longer drawn.
        Host.Key(KeyCode.O);
        Host.Run(0.2f);
        Assert.Same(shotgun, m_tps.m_weaponManager.m_currentWeapon);
        Assert.True(shotgun.enabled);
        Assert.False(pistol.enabled);
        Assert.True(newGun == null);
        Assert.Contains("Label: Shotgun 6", Host.GuiDrawn);
        Assert.DoesNotContain("Label: Pick up Shotgun", Host.GuiDrawn);
    }

    /// <summary>An enemy's bullet, as the AI sends it to the player.</summary>
    void Shoot(float a_damage)
    {
        // The bullet carries a_damage, a new attacker object and a ray from 10 m in front of the
        // player pointing back at it, with a default hit; one frame follows so the asserts see its
        // effects.
        RaycastHit hit = new RaycastHit();
        m_player.SendMessage("OnBulletHit", new BulletDamage(a_damage, new GameObject("thug"), new Ray(new Vector3(0, 1, 10), Vector3.back), hit, WeaponName.Pistol));
        Host.Frame();
    }

    [Fact]
    public void APickupForAFullSlotReplacesItsWeaponAndDropsTheOldOneWithItsAmmo()
    {
        Weapon shotgun = null, rifle = null;
        PlayerScene(delegate
        {
            shotgun = Gun(WeaponName.Shotgun, WeaponType.PRIMARY, FireMode.SEMI_AUTO, 6, 2);
            rifle = Gun(WeaponName.Rifle, WeaponType.PRIMARY, FireMode.FULL_AUTO, 30, 10);
            WeaponManager weapons = m_tps.m_weaponManager;
            weapons.m_Weapons = new Weapon[] { shotgun, rifle };
            // The primary slot of size 1 already holds the shotgun, so the rifle pickup at the
            // origin, overlapping the player from the start, is offered as a replacement rather
            // than an addition.
            weapons.m_weaponsSlots = new WeaponSlot[] { Slot(WeaponType.PRIMARY, 1, 1, shotgun) };
            weapons.m_startWeaponSlot = WeaponType.PRIMARY;
            weapons.m_AutoChangeToWeaponOnPickup = AutoChangeOnPickupType.All;
            weapons.m_pickupManager = m_player.AddComponent<PickupManager>();
            WeaponPickup dropped = Pickup(WeaponName.Shotgun, 0, 100);
            // The shotgun pickup built at z 100 is made into the prefab registered for dropping
            // shotguns.
            weapons.m_pickupManager.m_WeaponPickupPrefabs = new WeaponPrefabMap[] { new WeaponPrefabMap { m_WeaponName = WeaponName.Shotgun, m_WeaponPrefab = Host.MakePrefab(dropped.gameObject) } };
            weapons.hud = new GameObject("hud").AddComponent<HudWeapons>();
            Pickup(WeaponName.Rifle, 30, 0);
        });
        Assert.Contains("Label: Replace Shotgun with Rifle", Host.GuiDrawn);
        Host.Key(KeyCode.O);
        Host.Run(0.2f);
        Assert.Same(rifle, m_tps.m_weaponManager.m_currentWeapon);
        Assert.False(shotgun.enabled);
        // The rifle pickup has been consumed, so the pickup found in the scene is the one dropped
        // for the shotgun.
        WeaponPickup thrown = Object.FindObjectOfType(typeof(WeaponPickup)) as WeaponPickup;
        Assert.Equal(WeaponName.Shotgun, thrown.pickupData.m_Id);
        // The drop carries all the shotgun's ammo: 3 spare clips of 6 plus the 6 loaded rounds, 24
        // in all.
        Assert.Equal(3 * 6 + 6, thrown.pickupData.m_Ammo);
    }

    [Fact]
    public void HitsLowerHealthTheBloodFollowsAndDeathEndsTheLevel()
    {
        BloodSplatter blood = null;
        PlayerScene(delegate
        {
            blood = new GameObject("blood").AddComponent<BloodSplatter>();
            // The splatter reads this player's health; the test expects its GUI alpha to follow
            // the fraction of health lost.
            blood.m_healthController = m_health;
            blood.m_bloodSplatterImage = new Texture2D(4, 4);
        });
        Assert.Equal(0f, GUI.color.a, 2);
        // 40 damage takes health from 100 to 60 and the alpha to 0.4, matching the 40 of 100 lost;
        // the player is not yet dead.
        Shoot(40);
        Assert.Equal(60f, m_health.health);
        Assert.Equal(0.4f, GUI.color.a, 2);
        Assert.False(TPSController._state.dead);
        Assert.False(m_level.hasEnded);

        // 70 more would take health to −10; it stops at 0, the player dies, and level 6-1 ends
        // with input disabled.
        Shoot(70);
        Assert.Equal(0f, m_health.health);
        Assert.True(TPSController._state.dead);
        Assert.True(m_level.hasEnded);
        Assert.False(GameManager.inputManager.Enabled);
        // A hit after death must not log the death again, so the line appears exactly once.
        Shoot(10);
        Assert.Single(Host.Log.FindAll(l => l == "Player is Dead"));
    }

    [Fact]
    public void TurretSeatsThePlayerFiresAndExitRevertsTheProviders()
    {
        Turret turret = null;
        Target target = null;
        GameObject marker = null;
        PlayerScene(delegate
        {
            // The turret scene also needs a held pistol, an effects manager, a navigation arrow on
            // the level and the linked sequence whose marker is expected to be destroyed when the
            // player sits down.
            Weapon pistol = Gun(WeaponName.Pistol, WeaponType.SECONDARY, FireMode.SEMI_AUTO, 4, 5);
            m_tps.m_weaponManager.m_Weapons = new Weapon[] { pistol };
            m_tps.m_weaponManager.m_weaponsSlots = new WeaponSlot[] { Slot(WeaponType.SECONDARY, 1, 1, pistol) };
            new GameObject("effects").AddComponent<EffectsManager>();
            GameObject arrow = new GameObject("arrow");
            arrow.AddComponent<MeshRenderer>();
            m_level.navArrow = arrow.AddComponent<NavigationArrow>();
            m_level.navArrow.m_navArrow = arrow.transform;
            Lvl6_1_Seq14 sequence = new GameObject("seq14").AddComponent<Lvl6_1_Seq14>();
            sequence.m_marker = marker = new GameObject("marker");

            GameObject go = new GameObject("turret");
            // With the turret at z 3, the seat at local z −1.5 is at world z 1.5, and the 4 by 2
            // by 4 trigger centred at (0, 1, 1) spans z −1 to 3 and y 0 to 2, so the player at the
            // origin is inside it from the start.
            go.transform.position = new Vector3(0, 0, 3);
            go.AddComponent<AudioSource>();
            turret = go.AddComponent<Turret>();
            turret.m_linkedSequence = sequence;
            turret.m_player = m_player.AddComponent<TurretPlayerProvider>();
            turret.m_camera = m_cam.gameObject.AddComponent<TurretCameraProvider>();
            turret.turretPivot = Child(go, "pivot").transform;
            turret.turretPivot.localPosition = new Vector3(0, 1.5f, 0);
            turret.turretCameraPosition = Child(turret.turretPivot.gameObject, "camera").transform;
            turret.turretCameraPosition.localPosition = new Vector3(0, 0.5f, -2);
            turret.weaponTransformReference = Child(turret.turretPivot.gameObject, "muzzle").transform;
            turret.weaponTransformReference.localPosition = new Vector3(0, 0, 1);
            turret.muzzleFlash = turret.weaponTransformReference.gameObject.AddComponent<MeshRenderer>();
            turret.turretPlayerPosition = Child(go, "seat").transform;
            turret.turretPlayerPosition.localPosition = new Vector3(0, 0, -1.5f);
            turret.hitLayer = ~(1 << 8);
            turret.currentRounds = 100;
            turret.turretTrigger = Child(go, "trigger");
            turret.turretTrigger.transform.localPosition = new Vector3(0, 1, -2);
            BoxCollider zone = turret.turretTrigger.AddComponent<BoxCollider>();
            zone.isTrigger = true;
            zone.size = new Vector3(4, 2, 4);
            turret.turretTrigger.AddComponent<TurretTrigger>().m_TurretRef = turret;
            target = TargetAhead();
        });
        // The turret is enabled by hand, then one frame lets its trigger register the player
        // standing in it.
        turret.Enable();
        Host.Frame();
        Assert.True(turret.m_playerAtTrigger);
        Host.Key(KeyCode.Z);
        Host.Run(0.2f);
        Assert.True(turret.m_playerOnTurret);
        Assert.Same(turret.m_player, m_tps.CurrentProvider);
        Assert.Same(turret.m_camera, m_cam.CurrentProvider);
        // Seated, the player is moved onto the seat at (0, 0, 1.5), the turret's player and camera
        // providers take over, and the pistol is holstered.
        Assert.Equal(new Vector3(0, 0, 1.5f), m_player.transform.position);
        Assert.True(m_tps.m_weaponManager.isGunHolstered);
        Assert.True(marker == null);

        // Half a second of fire from the 100-round turret must land 5 to 11 hits on the target 12
        // m ahead and leave the muzzle flash enabled.
        Host.SetButton("Fire1", true);
        Host.Run(0.5f);
        Assert.InRange(target.hits, 5, 11);
        Assert.True(turret.muzzleFlash.enabled);
        Host.SetButton("Fire1", false);
        // 2 s of full Mouse X must leave the pivot's yaw at 60 degrees.
        Host.SetAxis("Mouse X", 1);
        Host.Run(2);
        Assert.Equal(60f, turret.turretPivot.eulerAngles.y, 1);

        // E unseats the player, restoring the default providers and drawing the pistol again.
        Host.Key(KeyCode.E);
        Host.Run(0.2f);
        Assert.False(turret.m_playerOnTurret);
        Assert.Same(m_walk, m_tps.CurrentProvider);
        Assert.Same(m_follow, m_cam.CurrentProvider);
        Assert.False(m_tps.m_weaponManager.isGunHolstered);
        // Away from the destroyed trigger, Z does not seat the player again
        Host.Key(KeyCode.Z);
        Host.Run(0.2f);
        Assert.False(turret.m_playerOnTurret);
    }

    [Fact]
    public void QteAndScriptedCamerasTakeOverAndGiveBack()
    {
        TestQTESequence qte = null;
        PlayerScene(delegate
        {
            qte = new GameObject("qte").AddComponent<TestQTESequence>();
            // A sequence with no actors or transitions whose only state is its start state, of
            // type End; the trigger is a default box at the origin, so the player stands in it
            // without moving.
            qte._actors = new QuicktimeActor[0];
            qte.m_transitions = new QuicktimeTransition[0];
            qte.startState = new QuicktimeState { m_type = QuicktimeStateType.End, _seqRef = qte };
            qte.m_states = new QuicktimeState[] { qte.startState };
            GameObject zone = new GameObject("qteZone");
            zone.AddComponent<BoxCollider>().isTrigger = true;
            zone.AddComponent<QTETrigger>().m_seqRef = qte;
        });
        // Q is held for 0.2 s to start the sequence: the QTE provider takes over the player, the
        // camera stays on the follow provider, and head look is off.
        Host.KeyDown(KeyCode.Q);
        Host.Run(0.2f);
        Host.KeyUp(KeyCode.Q);
        Assert.IsType<QTEPlayerProvider>(m_tps.CurrentProvider);
        Assert.Same(m_follow, m_cam.CurrentProvider);
        Assert.Equal(0f, TPSController._state.m_headLookController.effect);
        // Locomotion is switched off by hand so the assert after SequenceEnd shows that ending the
        // sequence turns it back on.
        TPSController._state.m_locomotion.isEnabled = false;
        qte.SequenceEnd();
        Host.Frame();
        Assert.Same(m_walk, m_tps.CurrentProvider);
        Assert.True(TPSController._state.m_locomotion.isEnabled);
        Assert.Equal(1f, TPSController._state.m_headLookController.effect);

        // A slow-motion fly to a point: the camera reaches it in real seconds, then the callback
        // runs and the follow camera comes back at normal speed
        Transform point = new GameObject("point").transform;
        point.position = new Vector3(10, 5, 10);
        LerpToTargetInSlowMotion fly = m_cam.gameObject.AddComponent<LerpToTargetInSlowMotion>();
        fly.m_cameraTarget = point;
        fly.m_lookTarget = m_player.transform;
        // A path time of 2 with slow scale 0.25: after 1 real second the camera must have covered
        // 40 to 60 % of the start distance while the time scale reads 0.25.
        fly.m_pathTime = 2;
        fly.m_slowScale = 0.25f;
        bool completed = false;
        fly.m_onPathComplete = delegate { completed = true; };
        m_providers.RequestChangeCameraProvider(fly);
        float start = Vector3.Distance(m_cam.transform.position, point.position);
        Host.Run(1);
        Assert.Same(fly, m_cam.CurrentProvider);
        Assert.Equal(0.25f, Time.timeScale);
        Assert.InRange(Vector3.Distance(m_cam.transform.position, point.position), start * 0.4f, start * 0.6f);
        // By 2.1 s the callback has run; one more frame brings back the follow camera and a time
        // scale of 1, and destroys the fly component.
        Host.Run(1.1f);
        Assert.True(completed);
        Host.Frame();
        Assert.Same(m_follow, m_cam.CurrentProvider);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(fly == null);

        // A timed shot of the player from a fixed point
        FollowTargetCameraProvider watch = m_cam.gameObject.AddComponent<FollowTargetCameraProvider>();
        // With a time of 1, the camera sits exactly on the point at 0.5 s and the follow camera is
        // back by 1.2 s.
        watch.m_playerTransform = m_player.transform;
        watch.m_camPosition = point;
        watch.m_time = 1;
        m_providers.RequestChangeCameraProvider(watch);
        Host.Run(0.5f);
        Assert.Equal(point.position, m_cam.transform.position);
        Host.Run(0.7f);
        Assert.Same(m_follow, m_cam.CurrentProvider);

        // A flight along a path of nodes, facing the player, then back to the follow camera
        iTweenPath path = new GameObject("path").AddComponent<iTweenPath>();
        // Both nodes are at height 5 and 20 m apart along z, so mid-flight the camera's y is 5 and
        // z lies strictly between the ends; by 2.5 s, past the 2 s path time, the follow camera
        // returns.
        path.nodes.Add(new Vector3(0, 5, 0));
        path.nodes.Add(new Vector3(0, 5, 20));
        iTweenPathCameraProvider flight = m_cam.gameObject.AddComponent<iTweenPathCameraProvider>();
        flight.m_path = path;
        flight.m_lookTarget = m_player.transform;
        flight.m_pathTime = 2;
        m_providers.RequestChangeCameraProvider(flight);
        Host.Run(1.5f);
        Assert.Same(flight, m_cam.CurrentProvider);
        Assert.Equal(5f, m_cam.transform.position.y, 3);
        Assert.InRange(m_cam.transform.position.z, 1f, 19f);
        Host.Run(1f);
        Assert.Same(m_follow, m_cam.CurrentProvider);
    }

    /// <summary>
    /// Level 6-1's run of scripted cameras as its sequences request them: a cutscene on a camera
    /// parent, the slow-motion kick circled by the rotate-around camera, then the jeep ride; each
    /// gives the camera back to the follow camera (the first two wait 1 s before the next starts).
    /// </summary>
    [Fact]
    public void CutsceneRotateAroundAndJeepCamerasTakeOverAndGiveBack()
    {
        Lvl6_1_Seq6 cutscene = null; Lvl6_1_Seq17 kick = null; Lvl6_1_Seq5 jeep = null;
        PlayerScene(delegate
        {
            // Three children of the level become sequences with ids 1 to 3, which the test expects
            // to play in id order: cutscene, kick, jeep.
            GameObject[] seqs = { Child(m_level.gameObject, "Seq1"), Child(m_level.gameObject, "Seq2"), Child(m_level.gameObject, "Seq3") };
            cutscene = seqs[0].AddComponent<Lvl6_1_Seq6>();
            kick = seqs[1].AddComponent<Lvl6_1_Seq17>();
            jeep = seqs[2].AddComponent<Lvl6_1_Seq5>();
            m_level.GetComponent<GameplayManager>().m_Sequences = new Sequence[] {
                new Sequence { m_SequenceId = 1, m_Sequence = cutscene, m_SequenceObj = seqs[0] },
                new Sequence { m_SequenceId = 2, m_Sequence = kick, m_SequenceObj = seqs[1] },
                new Sequence { m_SequenceId = 3, m_Sequence = jeep, m_SequenceObj = seqs[2] } };
            cutscene.m_endWaitTime = kick.m_endWaitTime = 1;
            // One MeshRenderer on the player is shared by the cutscene and jeep providers; the
            // jeep ride is expected to hide it and its end to show it again.
            Renderer body = m_player.AddComponent<MeshRenderer>();

            cutscene.m_jeepOff = seqs[0].AddComponent<AudioSource>();
            GameObject actor = Child(seqs[0], "actor");
            cutscene.m_CutsceneActors = new CutsceneActor[] { new CutsceneActor { m_Actor = actor, m_ActorMotion = Clip(actor.AddComponent<Animation>(), "drive") } };
            cutscene.m_Camera = new CutsceneCamera { m_CameraParent = Child(seqs[0], "camParent") };
            // The camera parent at (5, 0, 5) plus the offset (0, 2, −4) gives the position (5, 2,
            // 1) the test asserts, with the field of view at 40 during the cutscene and back to 60
            // after.
            cutscene.m_Camera.m_CameraParent.transform.position = new Vector3(5, 0, 5);
            cutscene.m_PositionOffset = new Vector3(0, 2, -4);
            cutscene.m_CameraFOV = 40;
            cutscene.m_cutscenePlayerProvider = m_player.AddComponent<TPSCutsceneProvider>();
            ((TPSCutsceneProvider)cutscene.m_cutscenePlayerProvider).playerRenderer = body;
            cutscene.m_cutsceneCameraProvider = m_cam.gameObject.AddComponent<CutsceneCameraProvider>();

            kick.m_sylvester = Child(seqs[1], "sylvester");
            Clip(kick.m_sylvester.AddComponent<Animation>(), "kick");
            kick.m_kickAnim = Clip(m_player.animation, "kick");
            Transform bone = m_player.transform;
            // Builds a chain of nested children under the player, each named by the next segment
            // of the path and placed under the previous one, ending at R_ToeBase.
            foreach (string name in "Main_J/Root/Hips/R_UpLeg/R_Leg/R_Foot/R_ToeBase".Split('/')) bone = Child(bone.gameObject, name).transform;
            kick.m_bgSource = seqs[1].AddComponent<AudioSource>();
            kick.m_bgClipName = "kickBG";
            kick.camProvider = m_cam.gameObject.AddComponent<RotateAroundDonKickingSylvester>();
            kick.camProvider.m_playerTransform = m_player.transform;
            // The rotate-around camera is expected to circle the point 1 m above the player, the
            // centre the test measures from.
            kick.camProvider.m_offset = Vector3.up;

            jeep.m_jeepCamRef = m_cam.gameObject.AddComponent<JeepCameraProvider>();
            jeep.m_jeepCamRef.target = Child(seqs[2], "jeep").transform;
            jeep.m_jeepCamRef.target.position = new Vector3(0, 1, 10);
            jeep.m_jeepCamRef.lookTarget = Child(seqs[2], "look").transform;
            jeep.m_jeepPlayerRef = m_player.AddComponent<JeepPlayerProvider>();
            jeep.m_jeepPlayerRef.playerRenderer = body;
            jeep.m_gateLeftPivot = Child(seqs[2], "gateL").transform;
            jeep.m_gateRightPivot = Child(seqs[2], "gateR").transform;
        });
        // The kick's music is loaded by path from the Resources folder
        Host.AddResource("kickBG", new AudioClip());
        // StartGameplay with null starts the sequences; the checks fall at about 0.5 s, 1.5 s, 2.5
        // s, 4 s and 6 s of run time.
        m_level.m_gameplayMgr.StartGameplay(null);
        Transform camT = m_cam.transform;
        Host.Run(0.5f);
        Assert.IsType<CutsceneCameraProvider>(m_cam.CurrentProvider);
        Assert.Equal(new Vector3(5, 2, 1), camT.position);
        Assert.Equal(40f, m_cam.m_gameCamera.fov);
        Host.Run(1);
        Assert.Same(m_follow, m_cam.CurrentProvider);
        Assert.Null(camT.parent);
        Assert.Equal(60f, m_cam.m_gameCamera.fov);

        Host.Run(1);
        Assert.Same(kick.camProvider, m_cam.CurrentProvider);
        Vector3 centre = m_player.transform.position + Vector3.up;
        Vector3 before = camT.position - centre;
        Host.Frame();
        // Within one frame the camera must face the centre to within 1 degree and its horizontal
        // bearing around it must change by more than 0.1 degrees, so it is circling rather than
        // standing still.
        Assert.InRange(Vector3.Angle(camT.forward, centre - camT.position), 0f, 1f);
        Assert.True(Vector3.Angle(new Vector3(before.x, 0, before.z), new Vector3(camT.position.x - centre.x, 0, camT.position.z - centre.z)) > 0.1f);
        Host.Run(1.5f);
        Assert.Same(m_follow, m_cam.CurrentProvider);
        Assert.Equal(1f, Time.timeScale);

        Host.Run(2);
        Assert.Same(jeep.m_jeepCamRef, m_cam.CurrentProvider);
        Assert.False(m_player.renderer.enabled);
        // The camera position plus its forward falls within 0.1 of the jeep target at (0, 1, 10),
        // so the camera sits about 1 m from the target and faces it.
        Assert.InRange(Vector3.Distance(camT.position + camT.forward, jeep.m_jeepCamRef.target.position), 0f, 0.1f);
        // Ending the jeep sequence by hand must bring back the follow camera and show the player's
        // renderer again.
        jeep.TriggerSequenceEnd(true);
        Host.Frame();
        Assert.Same(m_follow, m_cam.CurrentProvider);
        Assert.True(m_player.renderer.enabled);
    }
}
