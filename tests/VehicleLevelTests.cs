/*
 * Exercises the player car, AI chase cars, traffic, set pieces and level sequence flow by building
 * each scene from components in code and stepping simulated time through the test host. The static
 * builders create only the objects and fields each behaviour reads. MakeLevel wraps a set of
 * sequences under given ids in a level manager, and Begin hands that level to the game manager and
 * starts it at one id. Each test then moves bodies into trigger boxes, runs frames, and asserts on
 * speeds, revs, time scale, the current sequence id and the level's hasEnded flag. Some tests set
 * the player state and driving input, which are statics shared between tests, so Dispose clears
 * them.
 */
using UnityEngine;
using Xunit;

/// <summary>The player car, chases, traffic and set pieces, and the level sequences.</summary>
public class VehicleLevelTests : HostTest, System.IDisposable
{
    /// <summary>The game's statics these tests set: the player state and the driving input.</summary>
    public new void Dispose()
    {
        // These fields are static, so a PlayerState left by TpsPlayer, a held accelerator or a
        // steering offset would otherwise carry over into the next test run in the same process.
        TPSController._state = null;
        InputTpsDriving.isAccelPressed = false;
        InputTpsDriving.steering = 0f;
        InputTpsDriving.SetstearingXY = InputTpsDriving.SetstearingXYNew = Vector2.zero;
        base.Dispose();
    }

    /// <summary>
    /// Builds a 2000 by 2000 static box one unit thick, centred at y -0.5, so its top face is y 0.
    /// It has no Rigidbody, so nothing pushes it, and cars built at y 0 by BuildCar sit 0.6 above
    /// it.
    /// </summary>
    static void Ground()
    {
        GameObject ground = new GameObject("ground");
        ground.AddComponent<BoxCollider>().size = new Vector3(2000f, 1f, 2000f);
        ground.transform.position = new Vector3(0f, -0.5f, 0f);
    }

    /// <summary>A car body on four wheel colliders driven by the car control T, standing on the ground at a_position.</summary>
    static T BuildCar<T>(string name, Vector3 position) where T : CarControl
    {
        // The body's centre is 0.6 above a_position. With a box one unit high, the bottom is at
        // 0.1, so body and wheels start clear of a ground whose top is y 0.
        GameObject car = new GameObject(name);
        // The oil slick test sets its trigger to react to this same "car" tag.
        car.tag = "car";
        car.transform.position = position + Vector3.up * 0.6f;
        // The car's mass is 1000 kg. The police body in the busting test is 20000 kg, twenty times
        // heavier.
        car.AddComponent<Rigidbody>().mass = 1000f;
        car.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1f, 4f);
        T control = car.AddComponent<T>();
        CarWheel[] wheels = new CarWheel[4];
        // Wheel offsets are in the order FL, FR, RL, RR: negative x is left and positive z is
        // front. Index i here must match the WheelFL..WheelRR assignment below.
        Vector3[] at = { new Vector3(-0.8f, 0f, 1.3f), new Vector3(0.8f, 0f, 1.3f), new Vector3(-0.8f, 0f, -1.3f), new Vector3(0.8f, 0f, -1.3f) };
        for (int i = 0; i < 4; i++)
        {
            // Each wheel is named by casting the loop index to WheelIndices, so the names follow
            // that enum's order. The CarWheel component goes on the same object as its
            // WheelCollider.
            GameObject wheel = new GameObject("Wheel" + (WheelIndices)i);
            wheel.transform.parent = car.transform;
            wheel.transform.localPosition = at[i];
            wheel.AddComponent<WheelCollider>();
            wheels[i] = wheel.AddComponent<CarWheel>();
        }
        // Slots are filled by index: 0 front-left, 1 front-right, 2 rear-left, 3 rear-right, the
        // same order as the offsets array.
        control.WheelFL = wheels[0]; control.WheelFR = wheels[1]; control.WheelRL = wheels[2]; control.WheelRR = wheels[3];
        return control;
    }

    /// <summary>
    /// What a level scene holds around its sequences: the game manager (fade and GUI children), and
    /// the level manager T with its gameplay manager (sequences listed under the given ids), a UI
    /// camera, a blank input manager and a sound manager; the player is a_player.
    /// </summary>
    static T MakeLevel<T>(GameObject a_player, int[] a_ids, params GameSequence[] a_sequences) where T : GameLevel
    {
        // Builds the game manager before the level objects. Begin later needs
        // GameManager.gameManager to exist.
        NewGameManager(1e6f);

        GameObject lvl = new GameObject("Level");
        GameplayManager gameplay = lvl.AddComponent<GameplayManager>();
        // Ids are taken from a_ids by position, so a_ids needs at least as many entries as
        // a_sequences, or indexing throws. For example, ids {3, 4} with (seqA, seqB) gives seqA id
        // 3 and seqB id 4. With new int[0] and no sequences, the list is empty and the loop does
        // nothing.
        gameplay.m_Sequences = new Sequence[a_sequences.Length];
        for (int i = 0; i < a_sequences.Length; i++)
            gameplay.m_Sequences[i] = new Sequence { m_SequenceId = a_ids[i], m_Sequence = a_sequences[i], m_SequenceObj = a_sequences[i].gameObject };
        // The level manager shares its object with the GameplayManager built above.
        T level = lvl.AddComponent<T>();
        level.m_levelUICamera = lvl.AddComponent<Camera>();
        // The tests read this object's Enabled state back through GameManager.inputManager once
        // the level has been started.
        level.m_inputManager = lvl.AddComponent<BlankInputManager>();
        level.soundManager = lvl.AddComponent<HypeSoundManager>();
        level.playerRef = a_player;
        // 1e6 seconds is far past any test's run. The longest run here is under ten simulated
        // seconds, so once hasEnded is set, this delay does not come due within a test.
        level.m_showEndScreenDelay = 1e6f;
        return level;
    }

    /// <summary>The level is loaded (the game manager takes its level manager) and starts at sequence a_startId.</summary>
    static void Begin(GameLevel a_level, int a_startId)
    {
        // The level list holds one entry only while the load message runs. Its levelId 0 matches
        // the 0 passed as the message argument, and the list is set back to null straight after.
        GameManager.gameManager.m_gameLevels = new Level[] { new Level { levelId = 0, levelName = "level" } };
        // SendMessage calls the game manager's OnLevelWasLoaded handler in the same way a scene
        // load would. This is how the game manager picks up the level.
        GameManager.gameManager.SendMessage("OnLevelWasLoaded", 0);
        GameManager.gameManager.m_gameLevels = null;
        // Only the start sequence id is filled in; LevelData's other fields keep their defaults.
        a_level.StartLevel(new LevelData { m_SequenceId = a_startId });
        // One frame lets the starting sequence run before the caller asserts. In the 6_3 test,
        // sequence 2 has already handed over to 3 by then.
        Host.Frame();
    }

    /// <summary>A sequence with its inspector lists empty.</summary>
    static T Seq<T>() where T : GameSequence
    {
        // Each list is set to an empty array rather than left null, so code that walks them on a
        // sequence's start or end finds nothing to do. Paired enable and disable lists share one
        // empty array, which holds nothing to change.
        T seq = new GameObject(typeof(T).Name).AddComponent<T>();
        seq.ObjectsToEnable = new EnableGameObject[0];
        seq.ObjectsToDisable = new DisableGameObject[0];
        seq.BehaviourToEnable = seq.BehaviourToDisable = new MonoBehaviour[0];
        seq.CollidersToEnable = seq.CollidersToDisable = new Collider[0];
        seq.RenderersToEnable = seq.RenderersToDisable = new Renderer[0];
        return seq;
    }

    /// <summary>A trigger box at a_at reporting to a_sequence.</summary>
    static SequenceTrigger Trigger(GameplaySequence a_sequence, Vector3 a_at)
    {
        GameObject box = new GameObject("trigger");
        box.transform.position = a_at;
        // The box is 6 units on each side around a_at. Enter puts a body at the box centre, well
        // inside it.
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.isTrigger = true;
        collider.size = new Vector3(6f, 6f, 6f);
        SequenceTrigger trigger = box.AddComponent<SequenceTrigger>();
        trigger.m_sequence = a_sequence;
        // Every box uses trigger id 0, and each sequence in these tests gets at most one such box.
        trigger.m_triggerId = 0;
        return trigger;
    }

    /// <summary>A body tagged "car" that trigger boxes notice.</summary>
    static GameObject SimpleCar()
    {
        GameObject car = new GameObject("car");
        car.tag = "car";
        // With gravity off, the body stays where the test or Enter puts it. Several tests build no
        // ground at all.
        car.AddComponent<Rigidbody>().useGravity = false;
        car.AddComponent<BoxCollider>();
        return car;
    }

    /// <summary>Into a trigger box: the car or player stands in it for a few physics steps.</summary>
    static void Enter(GameObject a_body, Component a_trigger)
    {
        // Moves the body onto the trigger's centre, then runs 0.1 s of physics steps. The overlap
        // is reported and the sequence reacts before the caller's next assertion.
        a_body.transform.position = a_trigger.transform.position;
        Host.Run(0.1f);
    }

    /// <summary>The level's tutorial messages, queued only (none is shown).</summary>
    static TutorialMassageManager Tutorials()
    {
        // Twenty message slots, each with its own blinker, so any message index below 20 that a
        // sequence uses exists.
        TutorialMassageManager tut = new GameObject("tutorials").AddComponent<TutorialMassageManager>();
        tut.message = new UIMessage[20];
        for (int i = 0; i < 20; i++)
            tut.message[i] = new UIMessage { blinker = new UIMessageBlinker() };
        // Disabling the manager stops its update from running, so queued messages are never drawn.
        tut.enabled = false;
        return tut;
    }

    /// <summary>Objective markers, placed over their objects.</summary>
    static PickUpMarker Markers()
    {
        PickUpMarker marker = new GameObject("markers").AddComponent<PickUpMarker>();
        // One prefab fills all three marker slots, and the component itself is disabled below.
        marker._pickUpMarker = marker._thugCarMarker = marker._officePatrolMarker = Host.MakePrefab(new GameObject("marker"));
        marker.enabled = false;
        return marker;
    }

    /// <summary>The mission timer, hidden until a sequence shows it.</summary>
    static GUICounter Counter()
    {
        GameObject go = new GameObject("counter");
        GUICounter counter = go.AddComponent<GUICounter>();
        // The timer is given its text, its tick audio and a 128 by 58 background texture. The
        // object is made inactive below, and a sequence turns it on.
        counter.m_guitext = go.AddComponent<GUIText>();
        counter.m_timerAudio = go.AddComponent<AudioSource>();
        counter.m_timerBG = new Texture2D(128, 58);
        go.active = false;
        return counter;
    }

    /// <summary>The player's car: a CarControl car with CarInput, CarVisuals (skid marks, smoke) and its engine SoundManager.</summary>
    static CarControl PlayerCar()
    {
        // Built at the origin, so the body centre is at y 0.6 on a Ground.
        CarControl car = BuildCar<CarControl>("player", Vector3.zero);
        car.gameObject.AddComponent<CarInput>();
        CarVisuals visuals = car.gameObject.AddComponent<CarVisuals>();
        // Each wheel gets a pivot child, with a mesh child under the pivot. The touch test reads
        // PivotFL's y angle for steering and MeshRL's x angle for wheel spin.
        visuals.PivotFL = Child(car.WheelFL.transform, "pivot"); visuals.MeshFL = Child(visuals.PivotFL, "mesh");
        visuals.PivotFR = Child(car.WheelFR.transform, "pivot"); visuals.MeshFR = Child(visuals.PivotFR, "mesh");
        visuals.PivotRL = Child(car.WheelRL.transform, "pivot"); visuals.MeshRL = Child(visuals.PivotRL, "mesh");
        visuals.PivotRR = Child(car.WheelRR.transform, "pivot"); visuals.MeshRR = Child(visuals.PivotRR, "mesh");
        // Skid marks live on their own object, with the smoke emitter beside them. The touch test
        // counts marks through numMarks on this object.
        visuals.m_skidmarks = new GameObject("skidmarks").AddComponent<Skidmarks>();
        visuals.m_skidSmoke = visuals.m_skidmarks.gameObject.AddComponent<ParticleEmitter>();

        SoundManager sound = car.gameObject.AddComponent<SoundManager>();
        sound.car = car;
        sound.carInput = car.GetComponent<CarInput>();
        sound.m_visuals = visuals;
        // One clip serves both the low-speed and high-speed crash sounds.
        sound.crashLowSpeedSound = sound.crashHighSpeedSound = new AudioClip();
        sound.carAudio = car.gameObject.AddComponent<AudioSource>();
        sound.m_midAudio = car.gameObject.AddComponent<AudioSource>();
        sound.m_skidSource = car.gameObject.AddComponent<AudioSource>();
        sound.m_skidSource.clip = new AudioClip();
        // Revs span 1000 to 6000. The touch test expects an idle car to sit at the 1000 end.
        sound.rpmLimit = new Vector2(1000f, 6000f);
        // Five gear bands, each 20 wide with an rpm multiplier of 1: gear 0 covers 0 to 20, gear 1
        // covers 20 to 40, and so on up to gear 4 at 80 to 100.
        sound.gearRanges = new Range[5];
        for (int i = 0; i < 5; i++)
            sound.gearRanges[i] = new Range(i * 20f, i * 20f + 20f) { rpmMultiplier = 1f };
        return car;
    }

    /// <summary>A third-person player (tagged Player, with health) whose shared state holds a weapon kit and aim HUD that stay idle.</summary>
    static GameObject TpsPlayer()
    {
        GameObject player = new GameObject("player");
        player.tag = "Player";
        // Gravity is off because the level tests that use this player build no ground.
        player.AddComponent<Rigidbody>().useGravity = false;
        player.AddComponent<BoxCollider>();
        // The level tests call ApplyDamage(100) on this HealthController to end a level through
        // the player's death.
        player.AddComponent<HealthController>();
        GameObject kit = new GameObject("kit");
        // The kit is made inactive before WeaponManager and BasePlayerTarget are added. The
        // components exist for PlayerState to point at, but they do not run. The static _state is
        // reset to null in Dispose.
        kit.active = false;
        TPSController._state = new PlayerState { m_playerTransform = player.transform, m_weaponManager = kit.AddComponent<WeaponManager>(), m_playerTargetHud = kit.AddComponent<BasePlayerTarget>() };
        return player;
    }

    /// <summary>A trigger box at a_at that ends a_sequence when the player walks in.</summary>
    static Basic_TRIGGER_Script EndTrigger(GameSequence a_sequence, GameObject a_player, Vector3 a_at)
    {
        GameObject box = new GameObject("end");
        box.transform.position = a_at;
        // Uses the default unit box; unlike Trigger, no size is set.
        box.AddComponent<BoxCollider>().isTrigger = true;
        Basic_TRIGGER_Script trigger = box.AddComponent<Basic_TRIGGER_Script>();
        trigger.m_collider = a_player;
        trigger.currentSequence = a_sequence;
        trigger.endSequence = true;
        // Empty object lists leave the trigger nothing to switch on or off.
        trigger.objectToEnable = trigger.objectToDisable = new GameObject[0];
        return trigger;
    }

    /// <summary>
    /// Creates a named child at the parent's origin and returns it. Callers that need an offset
    /// then set its world position.
    /// </summary>
    static Transform Child(Transform parent, string name)
    {
        Transform t = new GameObject(name).transform;
        t.parent = parent;
        t.localPosition = Vector3.zero;
        return t;
    }

    /// <summary>
    /// Drives the player car with the screen accelerator, then with tilt, then with a touch
    /// steering stick. It checks speed, revs, engine pitch, wheel spin, skid marks and skid sound,
    /// and that the front-left wheel reaches a 35-degree lock in each direction.
    /// </summary>
    [Fact]
    public void TouchAndTiltDriveThePlayerCarWhoseWheelsSpinSkidAndRevTheEngine()
    {
        CarControl car = null;
        Host.Scene(delegate
        {
            Ground();
            car = PlayerCar();
            iosInputDrivingNew_v1 touch = new GameObject("input").AddComponent<iosInputDrivingNew_v1>();
            GUITexture button = touch.gameObject.AddComponent<GUITexture>();
            // One GUITexture backs every button slot of both touch input scripts on this object.
            touch.AccelTexture = touch.DecelTexture = touch.PausedTexture = touch.mHornTexture = button;
            iosInputDrivingNew stick = touch.gameObject.AddComponent<iosInputDrivingNew>();
            stick.StearingTexture = stick.acceldecelTexture = stick.mHornTexture = stick.mBrakeTexture = button;
        });
        CarVisuals visuals = car.GetComponent<CarVisuals>();
        SoundManager sound = car.GetComponent<SoundManager>();
        Skidmarks marks = visuals.m_skidmarks;
        // Half a second idling first. The revs must equal the 1000 low end of rpmLimit, compared
        // to one decimal place.
        Host.Run(0.5f);
        Assert.Equal(1000f, sound.currentRPM, 1);
        // The accelerator press is 100 pixels in from the right edge and 60 up. A frame separates
        // its Began phase from the Stationary phase that holds it.
        Vector2 accelButton = new Vector2(Screen.width - 100f, 60f);
        Host.Touch(0, accelButton, TouchPhase.Began);
        Host.Frame();
        Host.Touch(0, accelButton, TouchPhase.Stationary);
        // Three seconds held from rest. The car must pass speed 5 and travel more than 5 along z,
        // and the revs must pass 2000.
        Host.Run(3f);

        Assert.True(car.m_Speed > 5f && car.transform.position.z > 5f);
        Assert.True(car.GetComponent<CarInput>().speedForward > 5f);
        Assert.True(sound.currentRPM > 2000f);
        // Mid-range pitch is checked against the speed-pitch curve sampled at 2000, the rev floor
        // asserted just above.
        Assert.True(sound.m_midAudio.pitch > sound.m_speedPitch.Evaluate(2000f));
        Assert.NotEqual(0f, visuals.MeshRL.localEulerAngles.x);
        // Straight-line acceleration must leave no skid marks.
        Assert.Equal(0, marks.numMarks);

        // A tilt of (0, -1, 0) acts as full steer. After a second, the wheel and its pivot both
        // stand at 35 degrees, the car has turned past 20 degrees of yaw, and the turn at speed
        // lays marks and plays the skid source.
        Host.SetAcceleration(new Vector3(0f, -1f, 0f));
        Host.Run(1f);
        Assert.Equal(35f, car.getSteerL(), 1);
        Assert.Equal(35f, visuals.PivotFL.localEulerAngles.y, 1);
        Assert.True(car.transform.eulerAngles.y > 20f);
        Assert.True(marks.numMarks > 0 && visuals.isSkidding);
        Assert.True(sound.m_skidSource.isPlaying);

        Host.SetAcceleration(Vector3.zero);                              // level tilt, the steering stick pulled full left
        // A second finger, id 1, starts at x 120 near the bottom and slides to x 0, a 120-pixel
        // pull to the left. 0.2 s later the steer is at -35, the opposite lock.
        Host.Touch(1, new Vector2(120f, 12f), TouchPhase.Began);
        Host.Touch(1, new Vector2(0f, 12f), TouchPhase.Moved);
        Host.Run(0.2f);
        Assert.Equal(-35f, car.getSteerL(), 1);
    }

    /// <summary>
    /// The thug car chases and fires while the player is inside its 100-unit sight sphere. Sending
    /// the player far off removes it, and a copy of the prefab appears under ThugCarSpawned aimed
    /// at the same player.
    /// </summary>
    [Fact]
    public void ThugCarChasesAndFiresWhileThePlayerIsInSightThenIsRemovedAndRespawned()
    {
        GameObject player = null;
        Thug_CarControl thug = null;
        GameObject spawned = null;
        Host.Scene(delegate
        {
            Ground();
            player = SimpleCar();
            // The player starts 60 ahead on z, inside the 100 radius of the sight sphere centred
            // on the thug.
            player.transform.position = new Vector3(0f, 0.6f, 60f);
            thug = BuildCar<Thug_CarControl>("thug", Vector3.zero);
            AIFollowThug follow = thug.gameObject.AddComponent<AIFollowThug>();
            follow.m_carControl = thug;
            follow.target = new Transform[] { player.transform };
            GameObject sight = new GameObject("sight");
            sight.transform.parent = thug.transform;
            sight.transform.localPosition = Vector3.zero;
            // The sight sphere is a trigger child at the thug's centre. Its vision script is wired
            // to the follower and to the car it drives.
            SphereCollider sphere = sight.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = 100f;
            RangeAndVisionScriptLevel2 vision = sight.AddComponent<RangeAndVisionScriptLevel2>();
            vision.m_aiFollowThug = follow;
            vision.m_aiThugCar = thug;

            ThugCar_Shooting gun = thug.gameObject.AddComponent<ThugCar_Shooting>();
            gun.PlayerCar = player.transform;
            gun.spawnPoint = thug.transform;
            // Min and max delay are both 0.5, so shots come at a fixed pace. After three seconds
            // the test expects at least four LookAt objects.
            gun.delay = new Vector2(0.5f, 0.5f);
            GameObject rocket = new GameObject("rocket");
            rocket.AddComponent<LookAt>();
            gun.projectile = Host.MakePrefab(rocket);

            // The respawn prefab is a second built thug whose follower target array has one empty
            // slot. The assertion on respawned.target[0] shows the spawner fills that slot with
            // the player.
            GameObject prefab = BuildCar<Thug_CarControl>("thugPrefab", Vector3.zero).gameObject;
            prefab.AddComponent<AIFollowThug>().target = new Transform[1];
            Host.MakePrefab(prefab);
            spawned = new GameObject("ThugCarSpawned");
            GameObject respawn = new GameObject("respawn");
            // The respawn box sits 5000 ahead on z, far outside the first thug's sight sphere.
            respawn.transform.position = new Vector3(0f, 0f, 5000f);
            respawn.AddComponent<BoxCollider>().isTrigger = true;
            RespawnThug spawner = respawn.AddComponent<RespawnThug>();
            spawner.m_thugCar = prefab;
            spawner.ThugCarLocation = respawn.transform;
            spawner.ThugCarSpawned = spawned;
            spawner.carControl = thug;
            spawner.target = new Transform[] { player.transform };
        });
        // After three seconds the follower is active, the thug is moving faster than 3, and it has
        // closed from 60 to under 55.
        Host.Run(3f);
        Assert.True(thug.GetComponent<AIFollowThug>()._isActive);
        Assert.True(thug.m_Speed > 3f);
        Assert.True(Vector3.Distance(thug.transform.position, player.transform.position) < 55f);
        Assert.True(Object.FindObjectsOfType(typeof(LookAt)).Length >= 4);

        // The player passes through the respawn box at z 5000, then jumps to z 40000. Each move
        // gets a 0.1 s run.
        player.transform.position = new Vector3(0f, 0.6f, 5000f);
        Host.Run(0.1f);
        player.transform.position = new Vector3(0f, 0.6f, 40000f);
        Host.Run(0.1f);
        // A destroyed Unity object compares equal to null, so this checks that the first thug was
        // destroyed.
        Assert.True(thug == null);
        AIFollowThug respawned = spawned.GetComponentInChildren<AIFollowThug>();
        Assert.Equal(player.transform, respawned.target[0]);
        respawned._isActive = true;                                      // it sees the player: its own car drives
        Host.Frame();
        // With _isActive forced on, one frame is enough for the respawned car's motor input to be
        // a full 1.
        Assert.Equal(1f, respawned.GetComponent<Thug_CarControl>().motorInput);
    }

    /// <summary>
    /// A heavy body tagged bustingAiCar drives into the player car. Damage falls from 40, the smoke
    /// starts, the level ends and input is switched off.
    /// </summary>
    [Fact]
    public void PoliceCarRammingThePlayerCarDamagesAndBustsItEndingLevel6_2()
    {
        CarControl car = null;
        GUIDamage damage = null;
        LevelManager_6_2 level = null;
        Rigidbody police = null;
        Host.Scene(delegate
        {
            Ground();
            car = PlayerCar();
            damage = car.gameObject.AddComponent<GUIDamage>();
            // Damage starts at 40, so any hit shows as a lower value.
            damage.DamageValue = 40f;
            damage.m_soundManager = car.GetComponent<SoundManager>();
            damage.damageMaterial = new Material((Material)null);
            damage.tutMgr = Tutorials();
            damage.pEmitter = new GameObject("smoke");
            // The emitter starts with emit off, so emit being on afterward shows the hit switched
            // it on.
            damage.pEmitter.AddComponent<ParticleEmitter>().emit = false;
            GameObject cop = new GameObject("police");
            // Placed 12 ahead with gravity off and a mass of 20000, twenty times the car's. It is
            // sent at -20 along z straight into the car.
            cop.tag = "bustingAiCar";
            cop.transform.position = new Vector3(0f, 0.6f, 12f);
            police = cop.AddComponent<Rigidbody>();
            police.useGravity = false;
            police.mass = 20000f;
            cop.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1f, 4f);
            // No ids and no sequences give an empty sequence list, so no sequence ends the level
            // here.
            level = MakeLevel<LevelManager_6_2>(car.gameObject, new int[0]);
        });
        Begin(level, 1);
        // The push is set after Begin, so the police body stays parked through Begin's frame.
        police.velocity = new Vector3(0f, 0f, -20f);
        Host.Run(0.5f);
        Assert.True(damage.DamageValue < 40f);
        Assert.True(damage.pEmitter.particleEmitter.emit);
        Assert.True(level.hasEnded);
        Assert.False(GameManager.inputManager.Enabled);
    }

    /// <summary>
    /// Sequence 3 is given a one-second mission time. The level is still running at 0.5 s and has
    /// ended by 1.5 s.
    /// </summary>
    [Fact]
    public void Level6_2MissionTimerRunningOutEndsTheLevel()
    {
        LevelManager_6_2 level = null;
        Host.Scene(delegate
        {
            Lvl6_2_Seq3 seq3 = Seq<Lvl6_2_Seq3>();
            seq3.txtCounter = Counter(); seq3._marker = Markers(); seq3.tutMgr = Tutorials();
            // The player location and the pickup share one transform.
            seq3.playerLoc = seq3._PickupObject = new GameObject("pickup").transform;
            seq3.m_missionTime = 1f;
            level = MakeLevel<LevelManager_6_2>(SimpleCar(), new[] { 3 }, seq3);
        });
        Begin(level, 3);
        Host.Run(0.5f);
        Assert.False(level.hasEnded);
        Host.Run(1f);
        Assert.True(level.hasEnded);
    }

    /// <summary>
    /// Runs once for each fail trigger type. A car entering a SpikeBusted box or a CoverAreaTrigger
    /// box must end level 6_4, and AddComponent(Type) lets one body cover both.
    /// </summary>
    [Theory]
    [InlineData(typeof(SpikeBusted))]
    [InlineData(typeof(CoverAreaTrigger))]
    public void SpikesAndTheBridgeEndLevel6_4(System.Type a_failTrigger)
    {
        GameObject car = null;
        GameObject trap = null;
        LevelManager_6_4 level = null;
        Host.Scene(delegate
        {
            car = SimpleCar();
            trap = new GameObject("trap");
            trap.transform.position = new Vector3(0f, 0f, 30f);
            trap.AddComponent<BoxCollider>().isTrigger = true;
            trap.AddComponent<AudioSource>();
            trap.AddComponent(a_failTrigger);
            // Only the SpikeBusted case is given the trap's AudioSource as its spike sound.
            if (trap.GetComponent<SpikeBusted>() != null)
                trap.GetComponent<SpikeBusted>().m_spikeAudio = trap.audio;
            level = MakeLevel<LevelManager_6_4>(car, new int[0]);
            // Level 6_4 also takes a tutorial manager and a GUI object.
            level.tutMgr = Tutorials();
            level.m_GUI = new GameObject("gui");
        });
        Begin(level, 1);
        // 0.2 s with the car at the origin, 30 short of the trap, must not end the level.
        Host.Run(0.2f);
        Assert.False(level.hasEnded);
        car.transform.position = trap.transform.position;
        Host.Run(0.1f);
        Assert.True(level.hasEnded);
    }

    /// <summary>
    /// The player's waypoint collider targets a layer-9 zone, and a waypoint loop spawns civilians
    /// at its point ahead of the player. A civilian far from the player is removed. A separate loop
    /// car cycles through three route points in order.
    /// </summary>
    [Fact]
    public void CiviliansSpawnAtALoopWaypointAheadAndAreCulledFarFromThePlayerWhileLoopCarsCircle()
    {
        GameObject player = null;
        GameObject spawner = null;
        AI_PlayerScript loopCar = null;
        Host.Scene(delegate
        {
            player = SimpleCar();
            // The mask 1 << 9 = 512 selects layer 9, the layer given to the ThugWaypoints1 zone
            // below.
            player.AddComponent<WaypointCollider>().lm_grab_layer = 1 << 9;
            GameObject zone = new GameObject("ThugWaypoints1");
            zone.layer = 9;
            zone.AddComponent<SphereCollider>().isTrigger = true;
            zone.transform.position = new Vector3(0f, 0f, 40f);

            GameObject loop = new GameObject("loop1");
            // The loop sits at x 300, but its two points are then set by world position: one 50
            // ahead of the origin and one 120 ahead. The test expects the first civilian within 20
            // of the 120 point.
            loop.transform.position = new Vector3(300f, 0f, 0f);
            WaypointLoop waypoints = loop.AddComponent<WaypointLoop>();
            waypoints.PlayerCar = player;
            Child(loop.transform, "near").position = new Vector3(0f, 0f, 50f);
            Child(loop.transform, "ahead").position = new Vector3(0f, 0f, 120f);

            spawner = new GameObject("Civilian1");
            CivilianCarInstan1 civilians = spawner.AddComponent<CivilianCarInstan1>();
            civilians.PlayerCar = player;
            GameObject civilian = new GameObject("civilian");
            Rigidbody body = civilian.AddComponent<Rigidbody>();
            body.useGravity = false;
            // The civilian prefab is a gravity-free Rigidbody. The spawner keeps a reference to
            // that Rigidbody.
            civilians.m_civiliancar = Host.MakePrefab(civilian).rigidbody;
            waypoints.InstantiateCivilian = spawner;

            CivilianCar traffic = new GameObject("traffic").AddComponent<CivilianCar>();
            // Traffic lists the loop and the spawner. The player's waypoint collider reports to
            // the traffic object through main.
            traffic.m_thugwaypoints = new[] { loop };
            traffic.m_Civilian = new[] { spawner };
            traffic.m_civilianCar = new[] { spawner };
            player.GetComponent<WaypointCollider>().main = traffic.gameObject;

            GameObject manager = new GameObject("CarManager");
            Loops route = new GameObject("route").AddComponent<Loops>();
            // Route points: a stays at the origin, where Child leaves it; b is at (40, 0, 0) and c
            // at (20, 0, 40). The CarManager's current waypoint object is this route.
            route.m_waypoints = new[] { Child(route.transform, "a"), Child(route.transform, "b"), Child(route.transform, "c") };
            route.m_waypoints[1].position = new Vector3(40f, 0f, 0f);
            route.m_waypoints[2].position = new Vector3(20f, 0f, 40f);
            manager.AddComponent<CarManager>().m_currentWaypoint = route.gameObject;
            GameObject car = new GameObject("loopCar");
            // The loop car starts 30 behind the origin with speed 20.
            car.transform.position = new Vector3(0f, 0f, -30f);
            car.AddComponent<Rigidbody>().useGravity = false;
            loopCar = car.AddComponent<AI_PlayerScript>();
            loopCar.speed = 20f;
        });
        // After 0.2 s the spawner holds two civilian bodies, and the first is near the 120 point.
        // The log must have no line containing "has no receiver", which is how Unity logs a
        // message sent with no matching handler.
        Host.Run(0.2f);
        Rigidbody first = spawner.GetComponentInChildren<Rigidbody>();
        Assert.True(Vector3.Distance(first.position, new Vector3(0f, 0f, 120f)) < 20f);
        Assert.Equal(2, spawner.GetComponentsInChildren<Rigidbody>().Length);
        Assert.DoesNotContain(Host.Log, line => line.Contains("has no receiver"));
        // Moving the player 400 behind leaves the first civilian far away. 0.1 s later it has been
        // destroyed.
        player.transform.position = new Vector3(0f, 0f, -400f);
        Host.Run(0.1f);
        Assert.True(first == null);

        // Appends each new waypoint index the loop car reaches, skipping repeats of the last one.
        // It stops after 600 frames or five entries. The indices are single digits, so comparing
        // the last character is enough.
        string visited = "";
        for (int i = 0; i < 600 && visited.Length < 5; i++)
        {
            Host.Frame();
            if (!visited.EndsWith(loopCar.currentWP.ToString())) visited += loopCar.currentWP;
        }
        // The expected "01201" is a, b, c, then back to a and on to b, which shows the route wraps
        // around.
        Assert.Equal("01201", visited);
    }

    /// <summary>
    /// Entering the escape zone starts the cop's pursuit. Some seconds later it stops following,
    /// and its gunner plays the bazooka clip and fires an rpg. Moving the player far away removes
    /// the cop.
    /// </summary>
    [Fact]
    public void PoliceCarPursuesFromTheEscapeTriggerThenStopsToFireRocketsAndIsDroppedBehind()
    {
        GameObject player = null, zone = null;
        Thug_CarControl cop = null;
        Cop_Shooting gun = null;
        Host.Scene(delegate
        {
            Ground();
            player = SimpleCar();
            player.transform.position = new Vector3(0f, 0.6f, 40f);
            cop = BuildCar<Thug_CarControl>("cop", Vector3.zero);
            AIFollowCop follow = cop.gameObject.AddComponent<AIFollowCop>();
            follow.m_carControl = cop;
            // The cop aims at a bumper child of the player, not at the player's own transform.
            follow.target = new[] { Child(player.transform, "bumper") };
            gun = cop.gameObject.AddComponent<Cop_Shooting>();
            gun.aiFollowCop = follow;
            gun.spawnPoint = Child(cop.transform, "gunner");
            gun.thugAnimation = cop.gameObject.AddComponent<Animation>();
            // The clip is added under the exact name that the later IsPlaying check uses.
            gun.thugAnimation.AddClip(new AnimationClip(), "Thug_DriveBazookaShoot_02");
            gun.projectile = Host.MakePrefab(new GameObject("rpg"));
            zone = new GameObject("escape");
            zone.AddComponent<BoxCollider>().isTrigger = true;
            zone.transform.position = new Vector3(0f, 0f, 200f);
            EscapeCop escape = zone.AddComponent<EscapeCop>();
            escape.m_CopCar = cop.gameObject;
            escape.aiFollowCop = follow;
            escape.cShooting = gun;
        });
        // The player is moved into the escape zone at z 200; 0.1 s later the pursuit is on.
        player.transform.position = zone.transform.position;
        Host.Run(0.1f);
        Assert.True(cop.GetComponent<AIFollowCop>()._isActive);
        // Two seconds in, the cop is moving faster than 1 and its gun is not yet active.
        Host.Run(2f);
        Assert.True(cop.m_Speed > 1f);
        Assert.False(gun.m_isActive);
        // At 8.6 s in total (0.1 + 2 + 6.5), the follower is off and the gun is active with the
        // clip playing.
        Host.Run(6.5f);
        Assert.False(cop.GetComponent<AIFollowCop>()._isActive);
        Assert.True(gun.m_isActive && gun.thugAnimation.IsPlaying("Thug_DriveBazookaShoot_02"));
        // Unity names an instantiated copy after its prefab with "(Clone)" added, so this finds a
        // fired rpg.
        Assert.True(GameObject.Find("rpg(Clone)") != null);
        // The player is moved 1000 ahead, and 0.1 s later the cop has been destroyed.
        player.transform.position = new Vector3(0f, 0.6f, 1000f);
        Host.Run(0.1f);
        Assert.True(cop == null);
    }

    /// <summary>
    /// Entering the shared zone spawns a truck and a tram. The tram drives to its near point, the
    /// truck stays idle, and the jeep reaches the hut and becomes kinematic. The last zone brings
    /// time scale 0.1, then restores 1 and starts the last truck. The oil slick lowers the car's
    /// rear sideways grip for a while.
    /// </summary>
    [Fact]
    public void TrucksTramsAndTheJeepDriveTheirRoutesTheLastTruckStartsAfterTheSlowMotionCutAndOilMakesTheCarSlip()
    {
        CarControl car = null;
        LevelManager_6_4 level = null;
        AI_Truck lastTruck = null;
        JeepMoveToHutController jeep = null;
        GameObject speedy = null, tramZone = null, lastZone = null, slick = null;
        Host.Scene(delegate
        {
            Ground();
            car = PlayerCar();
            GameObject truck = new GameObject("truck");
            // The truck prefab is a plain Vehicle with its own audio source and an idle clip.
            truck.AddComponent<Vehicle>().m_TruckAudio = truck.AddComponent<AudioSource>();
            truck.GetComponent<Vehicle>().m_truckIdle = new AudioClip();
            GameObject tram = new GameObject("tram");
            tram.AddComponent<AI_Tram>().m_TruckAudio = tram.AddComponent<AudioSource>();
            speedy = new GameObject("speedy");
            SpeedyVehicles vehicles = speedy.AddComponent<SpeedyVehicles>();
            vehicles.m_Prefab = Host.MakePrefab(truck);
            vehicles.Target = Child(speedy.transform, "near");
            vehicles.SpawnPoint = Child(speedy.transform, "far");
            tramZone = new GameObject("tramZone");
            TramTrigger trams = tramZone.AddComponent<TramTrigger>();
            trams.m_Prefab = Host.MakePrefab(tram);
            trams.Target = Child(tramZone.transform, "near");
            trams.SpawnPoint = Child(tramZone.transform, "far");
            // Both zones share one layout: a trigger at (0, 0, 30), a near point at x 10 and a far
            // point at x 90. The tram should appear at x 90 and end within 2 of (10, 0, 30).
            foreach (GameObject zone in new[] { speedy, tramZone })
            {
                zone.transform.position = new Vector3(0f, 0f, 30f);
                zone.AddComponent<BoxCollider>().isTrigger = true;
                zone.transform.Find("near").position = new Vector3(10f, 0f, 30f);
                zone.transform.Find("far").position = new Vector3(90f, 0f, 30f);
            }

            lastTruck = new GameObject("lastTruck").AddComponent<AI_Truck>();
            lastTruck.m_TruckAudio = lastTruck.gameObject.AddComponent<AudioSource>();
            lastTruck.m_target = new GameObject("road").transform;
            lastTruck.m_target.position = new Vector3(0f, 0f, 1000f);
            // The last truck starts inactive, and the LastSequenceTrigger in the zone at z 200
            // holds a reference to it.
            lastTruck.gameObject.active = false;
            lastZone = new GameObject("lastZone");
            lastZone.transform.position = new Vector3(0f, 0f, 200f);
            lastZone.AddComponent<BoxCollider>().isTrigger = true;
            lastZone.AddComponent<LastSequenceTrigger>().aitruck = lastTruck;

            slick = new GameObject("oil");
            slick.transform.position = new Vector3(0f, 0f, 400f);
            slick.AddComponent<BoxCollider>().isTrigger = true;
            OilSlickTrigger oil = slick.AddComponent<OilSlickTrigger>();
            oil.m_triggerTag = "car";
            oil.oilSlickSound = slick.AddComponent<AudioSource>();
            // Both slick friction curves have grip 10 and drift 5. The test reads the rear-left
            // sideways grip as 10 on the slick and as 800 once the effect is over.
            oil.slickForwardFriction = new CarFrictionCurve { grip = 10f, drift = 5f };
            oil.slickSidewaysFriction = new CarFrictionCurve { grip = 10f, drift = 5f };
            jeep = new GameObject("jeep").AddComponent<JeepMoveToHutController>();
            jeep.gameObject.AddComponent<Rigidbody>().useGravity = false;
            // Jeep route: the bend at (-20, 0, 20), then the hut at (-40, 0, 20). The jeep must
            // end within 0.5 of the hut.
            jeep.wayPoints = new[] { new GameObject("bend"), new GameObject("hut") };
            jeep.wayPoints[0].transform.position = new Vector3(-20f, 0f, 20f);
            jeep.wayPoints[1].transform.position = new Vector3(-40f, 0f, 20f);
            level = MakeLevel<LevelManager_6_4>(car.gameObject, new int[0]);
        });
        Begin(level, 1);
        // The car is placed in the shared zone at z 30; y 0.6 sits it on the ground.
        car.transform.position = new Vector3(0f, 0.6f, 30f);
        Host.Run(0.1f);
        // FindObjectsOfType also returns subclasses of Vehicle. The exact-type check keeps only
        // objects whose type is Vehicle itself, which is the spawned truck.
        Vehicle spawnedTruck = (Vehicle)System.Array.Find(Object.FindObjectsOfType(typeof(Vehicle)), v => v.GetType() == typeof(Vehicle));
        AI_Tram spawnedTram = (AI_Tram)Object.FindObjectOfType(typeof(AI_Tram));
        // Precision 0 compares to the nearest whole unit, so the tram starts at its far point, x
        // 90.
        Assert.Equal(90f, spawnedTram.transform.position.x, 0);
        Host.Run(8f);
        Assert.False(spawnedTruck.start);
        Assert.True(Vector3.Distance(spawnedTram.transform.position, new Vector3(10f, 0f, 30f)) < 2f);
        Assert.Equal(spawnedTruck.m_truckIdle, spawnedTruck.m_TruckAudio.clip);
        Assert.True(Vector3.Distance(jeep.transform.position, jeep.wayPoints[1].transform.position) <= 0.5f);
        Assert.True(jeep.rigidbody.isKinematic);

        car.transform.position = lastZone.transform.position;
        // One 0.02 s frame after entering the last zone, the time scale is 0.1, checked to three
        // decimals.
        Host.Frame(0.02f);
        Assert.Equal(0.1f, Time.timeScale, 3);
        // Five seconds later the scale is back to 1, the last truck is active and started, and the
        // zone object has been destroyed.
        Host.Run(5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(lastTruck.gameObject.active && lastTruck.startTruck);
        Assert.True(lastZone == null);

        // The car is dropped onto the slick at z 400. After 0.1 s its rear-left sideways grip is
        // the slick's 10. After 3.2 s more it is 800, and no OilSlickCarBehavior is left on the
        // car.
        car.transform.position = slick.transform.position + Vector3.up * 0.6f;
        Host.Run(0.1f);
        Assert.Equal(10f, car.WheelRL.SidewaysWheelFriction.grip);
        Host.Run(3.2f);
        Assert.Equal(800f, car.WheelRL.SidewaysWheelFriction.grip);
        Assert.Null(car.GetComponent<OilSlickCarBehavior>());
    }

    /// <summary>
    /// Runs sequences 5 to 10 of level 6_4 through four trigger boxes. Starting at 5 activates the
    /// cop. Its box leads via 6 to 7, where the cop pursues. The next box brings a 0.2 time-scale
    /// cut that ends with the cop gone and sequence 8. Then comes 10 with the second car chasing,
    /// and the last box leaves id -1 without ending the level.
    /// </summary>
    [Fact]
    public void Level6_4CopChaseLegsRunFromTheCopSightingToTheRomaChase()
    {
        GameObject car = null;
        LevelManager_6_4 level = null;
        Thug_CarControl cop = null, roma = null;
        SequenceTrigger[] triggers = new SequenceTrigger[4];
        Host.Scene(delegate
        {
            Ground();
            car = SimpleCar();
            PickUpMarker marker = Markers();
            TutorialMassageManager tut = Tutorials();
            GameObject restart = new GameObject("restart");
            // Both chase cars start inactive, 20 to either side, and follow the player's car. The
            // sequences switch them on.
            cop = BuildCar<Thug_CarControl>("cop", new Vector3(20f, 0f, 0f));
            cop.gameObject.AddComponent<AIFollowCop>().m_carControl = cop;
            cop.GetComponent<AIFollowCop>().target = new[] { car.transform };
            cop.gameObject.active = false;
            roma = BuildCar<Thug_CarControl>("roma", new Vector3(-20f, 0f, 0f));
            roma.gameObject.AddComponent<AIFollowCop>().m_carControl = roma;
            roma.GetComponent<AIFollowCop>().target = new[] { car.transform };
            roma.gameObject.active = false;

            Lvl6_4_Seq5 seq5 = Seq<Lvl6_4_Seq5>();
            seq5._marker = marker; seq5.tutMgr = tut; seq5.CopCar1 = cop.gameObject; seq5.m_restartPoint = restart;
            seq5._PickupObject = new GameObject("pickup5").transform;
            Lvl6_4_Seq6 seq6 = Seq<Lvl6_4_Seq6>();
            seq6.tutMgr = tut;
            Lvl6_4_Seq7 seq7 = Seq<Lvl6_4_Seq7>();
            seq7._marker = marker; seq7.CopCar1 = cop.gameObject; seq7.m_restartPoint = restart;
            seq7._PickupObject = new GameObject("pickup7").transform;
            seq7.EvadeCops = new GameObject("evade");
            seq7.disabledWaypoints = new GameObject("waypoints");
            seq7.m_evadeCopCam = new GameObject("evadeCam").AddComponent<EvadeCopCam>();
            seq7.m_evadeCopCam.sequence7 = seq7;
            seq7.m_evadeCopCam.showCameraEffect = false;
            seq7.m_evadeCopCam.m_cam1 = Child(seq7.m_evadeCopCam.transform, "cam1");
            seq7.m_evadeCopCam.m_cam2 = Child(seq7.m_evadeCopCam.transform, "cam2");
            Lvl6_4_Seq8 seq8 = Seq<Lvl6_4_Seq8>();
            seq8._marker = marker; seq8.tutMgr = tut; seq8.m_restartPoint = restart;
            seq8._PickupObject = new GameObject("pickup8").transform;
            Lvl6_4_Seq9 seq9 = Seq<Lvl6_4_Seq9>();
            seq9.tutMgr = tut;
            Lvl6_4_Seq10 seq10 = Seq<Lvl6_4_Seq10>();
            seq10._marker = marker; seq10.tutMgr = tut; seq10.m_roma = roma.gameObject; seq10.m_restartPoint = restart;
            seq10._PickupObject = new GameObject("pickup10").transform;
            seq10.m_disabledWaypoint = new GameObject("waypoint");
            seq10.m_spikes = new GameObject("spikes").AddComponent<Spikes>();
            seq10.txtCounter = Counter();
            // Box i sits at z 40 × (i + 1), so at 40, 80, 120 and 160, each reporting to one leg.
            // Sequences 6 and 9 get no box.
            GameplaySequence[] legs = { seq5, seq7, seq8, seq10 };
            for (int i = 0; i < 4; i++)
                triggers[i] = Trigger(legs[i], new Vector3(0f, 0.6f, 40f * (i + 1)));
            // Sequence 5 gets two trigger objects: its own box and a spare object.
            seq5.Trigger0 = triggers[0].gameObject;
            seq5.Trigger1 = new GameObject("otherWay");
            // Ids 5 to 10 are listed in the same order as the six sequences.
            level = MakeLevel<LevelManager_6_4>(car, new[] { 5, 6, 7, 8, 9, 10 }, seq5, seq6, seq7, seq8, seq9, seq10);
            level.tutMgr = tut;
            level.m_GUI = new GameObject("gui");
        });
        Begin(level, 5);
        Assert.True(cop.gameObject.active);
        Enter(car, triggers[0]);
        Assert.Equal(7, level.m_gameplayMgr.currentSequenceId);
        Host.Run(1f);
        Assert.True(cop.GetComponent<AIFollowCop>()._isActive && cop.m_Speed > 1f);

        Enter(car, triggers[1]);
        // Entering the leg-7 box drops the time scale to 0.2 within 0.1 s.
        Assert.Equal(0.2f, Time.timeScale, 3);
        Host.Run(6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(cop == null);
        Assert.Equal(8, level.m_gameplayMgr.currentSequenceId);

        Enter(car, triggers[2]);
        Assert.Equal(10, level.m_gameplayMgr.currentSequenceId);
        Assert.True(roma.GetComponent<AIFollowCop>()._isActive);
        Enter(car, triggers[3]);
        // -1 is the current id once the last listed leg has finished and nothing follows it.
        Assert.Equal(-1, level.m_gameplayMgr.currentSequenceId);
        Assert.False(level.hasEnded);
    }

    /// <summary>
    /// Sequence 2 passes straight to 3 on start, with the GUI off. End triggers carry the level on
    /// to 4, with input off, and through to 8, where input is back on and one red object is
    /// counted. Being caught ends the level and deactivates sequence 8.
    /// </summary>
    [Fact]
    public void Level6_3PrisonStealthStepsEndAtTheirTriggersUntilTheGuardsCatchThePlayer()
    {
        GameObject player = null;
        LevelManager_6_3 level = null;
        Lvl6_3_Seq8 armed = null;
        Basic_TRIGGER_Script[] ends = new Basic_TRIGGER_Script[3];
        Host.Scene(delegate
        {
            player = TpsPlayer();
            TutorialMassageManager tut = Tutorials();
            // An inactive CCTV manager with no cameras and an empty status map.
            CCTVcamStateManagerScript cams = new GameObject("cams").AddComponent<CCTVcamStateManagerScript>();
            cams.CamList = new CCTVcamScript[0];
            cams.camStatus = new CCTV_StatusMap { camList = new int[0] };
            cams.gameObject.active = false;
            Lvl6_3_Seq2 seq2 = Seq<Lvl6_3_Seq2>();
            Lvl6_3_Seq3 seq3 = Seq<Lvl6_3_Seq3>();
            seq3.tutorialManager = tut;
            Lvl6_3_Seq4 seq4 = Seq<Lvl6_3_Seq4>();
            Lvl6_3_Seq5 seq5 = Seq<Lvl6_3_Seq5>();
            Lvl6_3_Seq6 seq6 = Seq<Lvl6_3_Seq6>();
            Lvl6_3_Seq7 seq7 = Seq<Lvl6_3_Seq7>();
            armed = Seq<Lvl6_3_Seq8>();
            armed.tutorialManager = tut;
            armed.camManager = cams;
            armed.objectList = new ObjectStatusMap();
            ends[0] = EndTrigger(seq3, player, new Vector3(0f, 0f, 20f));
            ends[1] = EndTrigger(seq4, player, new Vector3(0f, 0f, 40f));
            ends[2] = EndTrigger(seq5, player, new Vector3(0f, 0f, 60f));
            level = MakeLevel<LevelManager_6_3>(player, new[] { 2, 3, 4, 5, 6, 7, 8 }, seq2, seq3, seq4, seq5, seq6, seq7, armed);
        });
        Begin(level, 2);
        Assert.Equal(3, level.m_gameplayMgr.currentSequenceId);
        Assert.False(GameManager.guiManager.Enabled);
        Enter(player, ends[0]);
        Assert.Equal(4, level.m_gameplayMgr.currentSequenceId);
        Assert.False(GameManager.inputManager.Enabled);
        Enter(player, ends[1]);
        // The boxes at 40 and 60 finish sequences 4 and 5; 6 and 7 then pass on their own to 8.
        Enter(player, ends[2]);
        Assert.Equal(8, level.m_gameplayMgr.currentSequenceId);
        Assert.Equal(1, armed.objectList.red);
        Assert.True(GameManager.inputManager.Enabled);

        // The caught handler is called directly on the level.
        level.HandleOnIsCaught();
        Assert.True(level.hasEnded);
        Assert.False(armed.m_isActive);
    }

    /// <summary>
    /// Switching on the cell-break object moves the grills onto layer 8 and hides the player. When
    /// the dummy's "break" clip ends, the player reappears at the dummy, the cell object switches
    /// off and sequence 4 ends with nothing after it.
    /// </summary>
    [Fact]
    public void DonCellBreakPutsTheBarsOnTheirLayerAndThePlayerAtTheDummyWhenItsClipEnds()
    {
        GameObject player = null, grills = null, cell = null;
        LevelManager_6_3 level = null;
        Host.Scene(delegate
        {
            player = TpsPlayer();
            Lvl6_3_Seq4 seq4 = Seq<Lvl6_3_Seq4>();
            level = MakeLevel<LevelManager_6_3>(player, new[] { 4 }, seq4);
            GameObject dummy = new GameObject("dummy");
            dummy.transform.position = new Vector3(2f, 0f, 3f);
            Animation anim = dummy.AddComponent<Animation>();
            // The dummy's animation plays a clip named "break". The test expects it to finish
            // within 1.5 s.
            anim.clip = Clip(anim, "break");
            cell = new GameObject("cellBreak");
            // The cell object is built inactive, so its script does nothing until the test
            // switches it on after Begin.
            cell.active = false;
            cell.AddComponent<AudioSource>();
            DonCellBreakEventScript breakout = cell.AddComponent<DonCellBreakEventScript>();
            breakout.currentSequence = seq4;
            breakout.dummyPlayer = dummy;
            breakout.player = player;
            breakout.playerRenderer = player.AddComponent<MeshRenderer>();
            breakout.donCellGrills = grills = new GameObject("grills");
            breakout.donCellDoor = new GameObject("door");
            // newLayer is a bit mask, 1 << 8 = 256. The grills end up on layer 8, the index of
            // that bit.
            breakout.newLayer = 1 << 8;
        });
        Begin(level, 4);
        cell.active = true;
        Host.Frame();
        Assert.Equal(8, grills.layer);
        Assert.False(player.renderer.enabled);
        // With the dummy at (2, 0, 3), the player ends at (2, 0.01, 3), raised 0.01.
        Host.Run(1.5f);
        Assert.True(player.renderer.enabled);
        Assert.Equal(new Vector3(2f, 0.01f, 3f), player.transform.position);
        Assert.False(cell.active);
        Assert.Equal(-1, level.m_gameplayMgr.currentSequenceId);
    }

    /// <summary>
    /// End triggers carry level 6_5 from sequence 3 to 4 and then 5. The OnFallingFromBeam message
    /// sent to the level object ends the level.
    /// </summary>
    [Fact]
    public void Level6_5ChaseStepsEndAtTheirTriggersAndAFallFromTheBeamEndsTheLevel()
    {
        GameObject player = null;
        LevelManager_6_5 level = null;
        Basic_TRIGGER_Script[] ends = new Basic_TRIGGER_Script[3];
        Host.Scene(delegate
        {
            player = TpsPlayer();
            Lvl6_5_Seq3 seq3 = Seq<Lvl6_5_Seq3>();
            Lvl6_5_Seq4 seq4 = Seq<Lvl6_5_Seq4>();
            Lvl6_5_Seq5 seq5 = Seq<Lvl6_5_Seq5>();
            ends[0] = EndTrigger(seq3, player, new Vector3(0f, 0f, 20f));
            ends[1] = EndTrigger(seq4, player, new Vector3(0f, 0f, 40f));
            ends[2] = EndTrigger(seq5, player, new Vector3(0f, 0f, 60f));
            level = MakeLevel<LevelManager_6_5>(player, new[] { 3, 4, 5 }, seq3, seq4, seq5);
        });
        Begin(level, 3);
        // At the start of sequence 3, both input and GUI are on.
        Assert.True(GameManager.inputManager.Enabled && GameManager.guiManager.Enabled);
        Enter(player, ends[0]);
        Assert.Equal(4, level.m_gameplayMgr.currentSequenceId);
        Enter(player, ends[1]);
        Assert.Equal(5, level.m_gameplayMgr.currentSequenceId);
        level.SendMessage("OnFallingFromBeam");
        Assert.True(level.hasEnded);
    }

    /// <summary>
    /// Starting at sequence 10 destroys the vault door and activates the jabbar object. Three end
    /// triggers carry the level past 12, and 13 and 14 finish on their own to -1 without ending it.
    /// 100 damage to the player does end it.
    /// </summary>
    [Fact]
    public void Level6_6VaultStepsOpenTheVaultAndEndWhileDeathEndsTheLevel()
    {
        GameObject player = null;
        LevelManager_6_6 level = null;
        GameObject door = null, jabbar = null;
        Basic_TRIGGER_Script[] ends = new Basic_TRIGGER_Script[3];
        Host.Scene(delegate
        {
            player = TpsPlayer();
            door = new GameObject("vaultDoor");
            jabbar = new GameObject("vardhanJabbar");
            jabbar.active = false;
            Lvl6_6_Seq10 seq10 = Seq<Lvl6_6_Seq10>();
            seq10.vaultDoor = door; seq10.vardhanJabbar = jabbar;
            Lvl6_6_Seq11 seq11 = Seq<Lvl6_6_Seq11>();
            seq11.vardhanJabbar = jabbar;
            Lvl6_6_Seq12 seq12 = Seq<Lvl6_6_Seq12>();
            seq12.vardhanJabbar = jabbar;
            Lvl6_6_Seq13 seq13 = Seq<Lvl6_6_Seq13>();
            seq13.vardhanJabbar = jabbar;
            Lvl6_6_Seq14 seq14 = Seq<Lvl6_6_Seq14>();
            seq14.vardhanJabbar = jabbar;
            ends[0] = EndTrigger(seq10, player, new Vector3(0f, 0f, 20f));
            ends[1] = EndTrigger(seq11, player, new Vector3(0f, 0f, 40f));
            ends[2] = EndTrigger(seq12, player, new Vector3(0f, 0f, 60f));
            level = MakeLevel<LevelManager_6_6>(player, new[] { 10, 11, 12, 13, 14 }, seq10, seq11, seq12, seq13, seq14);
        });
        Begin(level, 10);
        Assert.True(door == null);
        Assert.True(jabbar.active);
        Enter(player, ends[0]);
        Assert.Equal(11, level.m_gameplayMgr.currentSequenceId);
        Enter(player, ends[1]);
        Enter(player, ends[2]);
        Assert.Equal(-1, level.m_gameplayMgr.currentSequenceId);
        Assert.False(level.hasEnded);

        player.GetComponent<HealthController>().ApplyDamage(100f);
        Assert.True(level.hasEnded);
    }

    /// <summary>
    /// Sequence 10 swings the hut gate to 92 degrees at once and waits its 2 s m_timeToWait.
    /// Sequence 11 passes, and sequence 12 shows the navigation arrow, which turns toward the jump.
    /// 100 damage ends the level.
    /// </summary>
    [Fact]
    public void Level6_1HutStepsOpenTheGateOnTheTimerAndTheArrowPointsToTheJump()
    {
        GameObject player = null;
        LevelManager_6_1 level = null;
        Transform gate = null, jump = null, arrow = null;
        Host.Scene(delegate
        {
            player = TpsPlayer();
            gate = new GameObject("gate").transform;
            jump = new GameObject("jump").transform;
            jump.position = new Vector3(50f, 0f, 0f);
            arrow = new GameObject("arrow").transform;
            arrow.gameObject.AddComponent<MeshRenderer>().enabled = false;
            Lvl6_1_Seq10 seq10 = Seq<Lvl6_1_Seq10>();
            seq10.tutMan = Tutorials();
            seq10.hutGatePivot = gate;
            seq10.m_timeToWait = 2f;
            Lvl6_1_Seq11 seq11 = Seq<Lvl6_1_Seq11>();
            Lvl6_1_Seq12 seq12 = Seq<Lvl6_1_Seq12>();
            seq12.m_Player = player;
            seq12.a_navTarget = jump;
            level = MakeLevel<LevelManager_6_1>(player, new[] { 10, 11, 12 }, seq10, seq11, seq12);
            level.navArrow = level.gameObject.AddComponent<NavigationArrow>();
            level.navArrow.m_navArrow = arrow;
        });
        Begin(level, 10);
        Assert.Equal(92f, gate.eulerAngles.y, 1);
        // At 1.5 s the level is still on sequence 10. By 2.5 s the two-second wait is over and it
        // is on 12.
        Host.Run(1.5f);
        Assert.Equal(10, level.m_gameplayMgr.currentSequenceId);
        Host.Run(1f);
        Assert.Equal(12, level.m_gameplayMgr.currentSequenceId);
        Assert.True(arrow.renderer.enabled);
        Host.Run(1f);
        // The jump lies 50 along +x from the player at the origin, a yaw of 90. The range 85 to
        // 90.01 accepts an arrow still turning toward it.
        Assert.InRange(arrow.eulerAngles.y, 85f, 90.01f);

        player.GetComponent<HealthController>().ApplyDamage(100f);
        Assert.True(level.hasEnded);
    }

    /// <summary>
    /// Sequence 1 hands over to 2 within 2.1 s, and 2 finishes within a further 5.1 s, leaving -1.
    /// </summary>
    [Fact]
    public void Level1TestSequencesFollowEachOtherOnTheirTimers()
    {
        Lvl1_Seq1 seq1 = null;
        Lvl1_Seq2 seq2 = null;
        TestLevelManager level = null;
        Host.Scene(delegate
        {
            seq1 = Seq<Lvl1_Seq1>();
            seq2 = Seq<Lvl1_Seq2>();
            level = MakeLevel<TestLevelManager>(SimpleCar(), new[] { 1, 2 }, seq1, seq2);
        });
        Begin(level, 1);
        Assert.Equal(1, level.m_gameplayMgr.currentSequenceId);
        Host.Run(2.1f);
        Assert.Equal(2, level.m_gameplayMgr.currentSequenceId);
        Assert.True(seq2.m_isActive);
        Host.Run(5.1f);
        Assert.False(seq2.m_isActive);
        Assert.Equal(-1, level.m_gameplayMgr.currentSequenceId);
    }

    /// <summary>
    /// Five pickup legs, 3 to 7, each using its trigger box as its pickup object. Starting moves
    /// the car to the restart point. Each entry advances the id by one and destroys its box. After
    /// the last, the counter is destroyed and the chase object is active, without ending the level.
    /// </summary>
    [Fact]
    public void Level6_2PickupLegsLeadToTheChaseThroughTheCarsTriggers()
    {
        GameObject car = null;
        LevelManager_6_2 level = null;
        GUICounter counter = null;
        GameObject chase = null;
        Transform start = null;
        SequenceTrigger[] triggers = new SequenceTrigger[5];
        Host.Scene(delegate
        {
            car = SimpleCar();
            counter = Counter();
            PickUpMarker marker = Markers();
            TutorialMassageManager tut = Tutorials();
            start = new GameObject("restart").transform;
            // The restart point is 40 behind the origin, and Begin is expected to move the car
            // there.
            start.position = new Vector3(0f, 0f, -40f);
            chase = new GameObject("chase");
            chase.active = false;

            Lvl6_2_Seq3 seq3 = Seq<Lvl6_2_Seq3>();
            seq3.txtCounter = counter; seq3._marker = marker; seq3.tutMgr = tut; seq3.playerLoc = start;
            Lvl6_2_Seq4 seq4 = Seq<Lvl6_2_Seq4>();
            seq4.txtCounter = counter; seq4._marker = marker; seq4.tutMgr = tut; seq4.playerLoc = start;
            Lvl6_2_Seq5 seq5 = Seq<Lvl6_2_Seq5>();
            seq5.txtCounter = counter; seq5._marker = marker; seq5.tutMgr = tut; seq5.playerLoc = start;
            Lvl6_2_Seq6 seq6 = Seq<Lvl6_2_Seq6>();
            seq6.txtCounter = counter; seq6._marker = marker; seq6.tutMgr = tut; seq6.playerLoc = start;
            Lvl6_2_Seq7 seq7 = Seq<Lvl6_2_Seq7>();
            seq7.txtCounter = counter; seq7._marker = marker; seq7.tutMgr = tut; seq7.playerLoc = start;
            seq7.chase = chase; seq7._ThugCarObject = new Transform[0];
            GameplaySequence[] legs = { seq3, seq4, seq5, seq6, seq7 };
            // Boxes sit at z 40, 80, 120, 160 and 200, one per leg.
            for (int i = 0; i < 5; i++)
                triggers[i] = Trigger(legs[i], new Vector3(0f, 0f, 40f * (i + 1)));
            // Each leg's trigger object and pickup transform are its own box.
            seq3.triggerObject = triggers[0].gameObject; seq3._PickupObject = triggers[0].transform;
            seq4.triggerObject = triggers[1].gameObject; seq4._PickupObject = triggers[1].transform;
            seq5.triggerObject = triggers[2].gameObject; seq5._PickupObject = triggers[2].transform;
            seq6.triggerObject = triggers[3].gameObject; seq6._PickupObject = triggers[3].transform;
            seq7.triggerObject = triggers[4].gameObject; seq7._PickupObject = triggers[4].transform;
            level = MakeLevel<LevelManager_6_2>(car, new[] { 3, 4, 5, 6, 7 }, legs);
        });
        Begin(level, 3);
        Assert.Equal(start.position, car.transform.position);
        // Each pass checks the id before entry (3 + i), enters that leg's box, and expects the box
        // to be destroyed.
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(3 + i, level.m_gameplayMgr.currentSequenceId);
            Enter(car, triggers[i]);
            Assert.True(triggers[i] == null);
        }
        Assert.True(counter == null);
        Assert.True(chase.active);
        Assert.False(level.hasEnded);
    }
}
