// The run's scene: the track that WorldDirector lays from pooled segments, obstacles, gems and
// power-up boxes, the hero on three lanes, the camera, and the HUD that GameDirector joins.
using System;
using System.Linq;
using AnimationOrTween;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// X positions of the three lanes, two units apart. The camera follower and WorldDirector read
    /// this same array, so a lane added or moved here changes both. The obstacle widths below are
    /// sized to these gaps.
    /// </summary>
    public static readonly float[] Lanes = { -2f, 0f, 2f };
    /// <summary>
    /// Track length that one segment covers. It sets the ground offset and the launcher position
    /// inside each segment, and WorldDirector.segmentLenght. With 8 visible segments this gives 240
    /// units of laid track.
    /// </summary>
    public const float SegmentLength = 30f;
    /// <summary>
    /// Each name is both the gem object's name and its tag. It is parallel by index to GemValues
    /// and to WorldDirector.gemsProbability.
    /// </summary>
    static readonly string[] GemNames = { "Ruby", "Sapphire", "Emerald", "Onyx", "Diamond" };
    /// <summary>
    /// Value of the gem at the same index in GemNames; for example index 3, "Onyx", is worth 5.
    /// </summary>
    static readonly int[] GemValues = { 1, 2, 3, 5, 10 };

    /// <summary>
    /// The name must exist in the project's layer settings; LayerMask.NameToLayer returns -1 for an
    /// unknown name.
    /// </summary>
    static int Layer(string name) { return LayerMask.NameToLayer(name); }

    /// <summary>A box that the hero's ray meets: from the ground up, across the given width.</summary>
    static BoxCollider Box(GameObject go, float centerX, float width, bool trigger = false)
    {
        // A center y of 2.5 and a height of 5 make the box span y 0 to 5. Width 1.8 at x 0 covers
        // -0.9 to 0.9, inside one lane. Width 5.8 covers -2.9 to 2.9, reaching past the outer
        // lanes at -2 and 2.
        return go.With<BoxCollider>(c => { c.center = new Vector3(centerX, 2.5f, 0); c.size = new Vector3(width, 5f, 0.5f); c.isTrigger = trigger; });
    }

    static GameObject Obstacle(string name, string tag, float centerX, float width, bool burnable)
    {
        // Each obstacle gets the given tag, the Obstacles layer and a solid box, so the hero's ray
        // mask can hit it. It despawns once behind the camera.
        GameObject go = Make.Obj(name);
        go.tag = tag;
        go.layer = Layer("Obstacles");
        go.With<Obstacle>();
        go.With<MeshRenderer>();
        Box(go, centerX, width);
        go.With<DespawnWhenBehindCamera>();
        // Only burnable obstacles get a child particle system, and BurnableObstacle.burnParticles
        // is pointed at it.
        if (burnable) go.With<BurnableObstacle>(b => b.burnParticles = Make.Obj("BurnParticles", go).With<ParticleSystem>());
        return go;
    }

    /// <summary>One obstacle of each width for a kind: narrow, medium left, medium right, full.</summary>
    static GameObject[][] Obstacles(string kind, string tag)
    {
        // The tag alone decides burnability: of the three kinds that Environment builds, only the
        // "Burnable" set gets burn particles. A medium box of width 3.8 centered at x 1 covers
        // -0.9 to 2.9, which is the middle lane and the lane at 2.
        bool burnable = tag == "Burnable";
        // Medium pieces stand on their own lane and the next one to the right.
        return new[]
        {
            new[] { Obstacle(kind + "Narrow", tag, 0f, 1.8f, burnable) },
            new[] { Obstacle(kind + "MediumLeft", tag, 1f, 3.8f, burnable) },
            new[] { Obstacle(kind + "MediumRight", tag, 1f, 3.8f, burnable) },
            new[] { Obstacle(kind + "Full", tag, 0f, 5.8f, burnable) },
        };
    }

    /// <summary>
    /// Places an event trigger inside a segment at local z. The box is 6 wide (x -3 to 3), so the
    /// hero meets it on any lane. Its CollidedEventLauncher layer is part of the hero's
    /// BulletDetectCollision mask.
    /// </summary>
    static GameObject Launcher(GameObject parent, string name, float z)
    {
        GameObject go = Make.Obj(name, parent);
        go.layer = Layer("CollidedEventLauncher");
        go.transform.localPosition = new Vector3(0, 0, z);
        Box(go, 0f, 6f, true);
        return go;
    }

    /// <summary>A track piece whose pivot is its far end: it covers the segment length behind it,
    /// so the first segment lies behind the start and a piece leaves once the camera passes its end.</summary>
    static GameObject Segment(string name)
    {
        // The ground child sits at z -15, halfway along the 30 units that lie behind the pivot.
        GameObject go = Make.Obj(name);
        go.With<Segment>();
        Make.Obj("Ground", go).With<MeshRenderer>().transform.localPosition = new Vector3(0, 0, -SegmentLength / 2);
        return go;
    }

    static GameObject TutorialSegment(int index, bool last)
    {
        GameObject go = Segment("Tutorial" + index);
        // The launcher sits at the segment's midpoint, -15 along its length.
        Launcher(go, "Tutorial", -SegmentLength / 2).With<TutorialLauncher>(t =>
        {
            // For index 1 to 5 this gives "tutorial_01" to "tutorial_05". The "0" is fixed text,
            // so the id has two digits only while the index is below 10.
            t.tutorialStringID = "tutorial_0" + index;
            // BuildGame passes true only for index 5, the last tutorial segment.
            t.skipTutorialAfterThisOne = last;
            // Only the first tutorial segment runs at full speed; indices 2 to 5 slow down.
            t.slowDown = index > 1;
        });
        return go;
    }

    static GameObject EnvironmentChange(string name, Color ambient)
    {
        GameObject go = Segment(name);
        // The midpoint launcher carries the target ambient color. Environment uses the given color
        // for the entering piece and white for the leaving piece.
        Launcher(go, "AmbientChange", -SegmentLength / 2).With<AmbientColorChanger>(a => a.ambientTargetColor = ambient);
        return go;
    }

    /// <summary>
    /// Shared shape of gems and power-up boxes: a 1x2x1 trigger that despawns behind the camera.
    /// </summary>
    static GameObject Collectable(string name, string tag, int layer)
    {
        GameObject go = Make.Obj(name);
        go.tag = tag;
        go.layer = layer;
        go.With<BoxCollider>(c => { c.size = new Vector3(1f, 2f, 1f); c.isTrigger = true; });
        go.With<DespawnWhenBehindCamera>();
        // Gem and PowerUpBox look up this child by the name "Mesh", so renaming it leaves their
        // meshTransform empty.
        Make.Obj("Mesh", go).With<MeshRenderer>();
        return go;
    }

    static Environment Environment(string name, SegmentGroup[] groups, Color ambient)
    {
        // Each environment gets its own three obstacle sets (low, high, burnable), and each set
        // has four variants indexed narrow, medium left, medium right, full.
        GameObject[][] low = Obstacles(name + "Low", "Low"), high = Obstacles(name + "High", "High"), burn = Obstacles(name + "Burnable", "Burnable");
        return new Environment
        {
            groups = groups,
            fromBaseEnvironmentSegment = EnvironmentChange(name + "In", ambient),
            toBaseEnvironmentSegment = EnvironmentChange(name + "Out", Color.white),
            lowNarrowObstacles = low[0], lowMediumLeftObstacles = low[1], lowMediumRightObstacles = low[2], lowFullObstacles = low[3],
            highNarrowObstacles = high[0], highMediumLeftObstacles = high[1], highMediumRightObstacles = high[2], highFullObstacles = high[3],
            burnableNarrowObstacles = burn[0], burnableMediumLeftObstacles = burn[1], burnableMediumRightObstacles = burn[2], burnableFullObstacles = burn[3],
            obstacleToSpawn = new GameObject[0],
            powerupsProbability = new[] { 15, 10, 15, 10, 15, 15, 20 },
        };
    }

    /// <summary>
    /// The three ordinary pieces go into the object pool. The enter and exit pieces are built here
    /// but are not listed in the pool.
    /// </summary>
    static SegmentGroup Group(string name)
    {
        return new SegmentGroup
        {
            segments = new[] { Segment(name + "A"), Segment(name + "B"), Segment(name + "C") },
            fromBaseSegment = Segment(name + "Enter"),
            toBaseSegment = Segment(name + "Exit"),
        };
    }

    /// <summary>
    /// Builds the game scene in dependency order: camera and lights first, then prefabs, pool,
    /// WorldDirector, planet and hero. The HUD comes next, and GameDirector comes last because it
    /// takes references from all of these.
    /// </summary>
    static void BuildGame()
    {
        GameObject cameraGo = Make.Obj("GameCamera");
        cameraGo.tag = "MainCamera";
        // The camera starts 8 units behind and 3 above the origin, where the start gate and the
        // first segments are.
        cameraGo.transform.position = new Vector3(0, 3, -8);
        Camera gameCamera = cameraGo.With<Camera>();
        GameObject directional = Make.Obj("DirectionalLight"), omni = Make.Obj("OmniLight");
        Make.Obj("InGameQualityManager").With<InGameQualityManager>(q =>
        {
            q.directionalLight = directional; q.omniLight = omni; q.gameCamera = gameCamera;
            // Two ambient levels handed to the quality manager: 0.6 grey without lights and 0.4
            // grey with them.
            q.ambientColorNoLights = new Color(0.6f, 0.6f, 0.6f); q.ambientColorWithLights = new Color(0.4f, 0.4f, 0.4f);
        });
        GameObject ambient = Make.Obj("AmbientSounds");
        // The AudioSource is created inside the call and handed to AmbientSounds, looping the wind
        // clip.
        ambient.With<AmbientSounds>(a => a.audioSource = ambient.With<AudioSource>(s => { s.clip = Make.Sound("wind"); s.loop = true; }));

        // These are declared outside the Make.Prefab lambda and filled inside it. The pool and
        // WorldDirector below read them afterwards, so they must already be set by then.
        Environment[] environments = null;
        GameObject[] gems = null, boxes = null, tutorial = null;
        GameObject empty = null, piece = null;
        Make.Prefab(() =>
        {
            environments = new[] { Environment("Base", new[] { Group("Plain"), Group("Hills") }, Color.white),
                                   Environment("Forest", new[] { Group("Woods"), Group("Clearing") }, new Color(0.5f, 0.7f, 0.5f)) };
            // Gem i takes its name and tag from GemNames[i] and its value from GemValues[i], so
            // gems keeps that order. Its meshTransform is the "Mesh" child made by Collectable.
            gems = GemNames.Select((n, i) => { GameObject g = Collectable(n, n, Layer("Gems")); g.With<Gem>(x => { x.gemValue = GemValues[i]; x.meshTransform = g.transform.Find("Mesh"); }); return g; }).ToArray();
            // Types 1 to 7 are cast from int. Each box is named after its type, left untagged and
            // put on the PowerUps layer, so it is matched by layer rather than by tag.
            boxes = Enumerable.Range(1, 7).Select(t => { GameObject b = Collectable(((PowerUpType)t).ToString(), "Untagged", Layer("PowerUps")); b.With<PowerUpBox>(x => { x.powerUpType = (PowerUpType)t; x.meshTransform = b.transform.Find("Mesh"); }); return b; }).ToArray();
            empty = Make.Obj("EmptyObstacle");
            empty.tag = "Avoided";
            empty.layer = Layer("Obstacles");
            // A narrow trigger on the Obstacles layer tagged "Avoided". It gives WorldDirector an
            // obstacle the hero passes through.
            Box(empty, 0f, 1.8f, true);
            empty.With<DespawnWhenBehindCamera>();
            // Six entries: the plain "Start" segment, then tutorial segments 1 to 5, with only the
            // fifth marked last.
            tutorial = new[] { Segment("Start") }.Concat(Enumerable.Range(1, 5).Select(i => TutorialSegment(i, i == 5))).ToArray();
            return piece = Piece("PlanetPiece");
        });

        // Pool sizes: 2 environments × 2 groups × 3 segments = 12 segments at 3 copies each (36),
        // 5 gems at 10 copies (50), and 6 empty obstacles, 92 instances in all. Obstacles,
        // power-up boxes and enter/exit pieces are not in this list.
        Make.Obj("GameObjectPool").With<GameObjectPool>(p => p.poolElements = environments.SelectMany(e => e.groups).SelectMany(g => g.segments)
            .Select(s => new PoolElement { prefab = s, allocCount = 3 })
            .Concat(gems.Select(g => new PoolElement { prefab = g, allocCount = 10 }))
            .Concat(new[] { new PoolElement { prefab = empty, allocCount = 6 } }).ToArray());
        WorldDirector world = Make.Obj("WorldDirector").With<WorldDirector>(w =>
        {
            w.tutorialSegments = tutorial; w.environments = environments; w.emptyObstacle = empty;
            // The starting segment list is the first group of the Base environment, "Plain".
            w.segments = environments[0].groups[0].segments;
            w.gameCamera = gameCamera; w.segmentLenght = SegmentLength; w.visibleSegments = 8;
            w.tracksXCoordinate = Lanes; w.obstaclesPerSegment = 3;
            // Minimum and maximum are set equal, so every group lasts 400 and every environment
            // 3000, with no random range.
            w.minGroupMeters = w.maxGroupMeters = 400f; w.minEnvironmentMeters = w.maxEnvironmentMeters = 3000f;
            w.terrainType_Open_Probability = 40; w.collectableOnOpen_Probability = 80; w.powerUpOnOpen_Probability = 15;
            w.collectableOnObstacle_Probability = 60; w.powerUpOnObstacle_Probability = 10;
            // The weights line up by index with gems, from 40 for Ruby down to 5 for Diamond; they
            // sum to 95.
            w.gems = gems; w.gemsProbability = new[] { 40, 25, 15, 10, 5 };
            w.powerups = boxes;
        });
        GameObject planet = Make.Obj("RoundWorld");
        // The round world is placed 300 units below the track.
        planet.transform.position = new Vector3(0, -300, 0);
        planet.With<RoundWorldGenerator>(r =>
        {
            r.worldSegment = piece; r.generationAngle = 10f; r.segmentLenght = 10f;
            r.capsuleCollider = planet.With<CapsuleCollider>();
        });

        // The hero is built after the camera because DinkHudEffects needs it.
        GameObject dink = Hero(gameCamera);
        DinkPlayerController controller = dink.GetComponent<DinkPlayerController>();
        // The camera follows the hero's controller across the same lane positions that
        // WorldDirector uses.
        CameraFollowOnTracks follow = cameraGo.With<CameraFollowOnTracks>(c => { c.dink = controller; c.tracksCoordinates = Lanes; });
        Make.Obj("ShadowDecal").With<ShadowDecal>(s => s.goToFollow = dink);
        Make.Obj("GameTweaker").With<GameTweaker>(t => { t.controller = controller; t.worldDirector = world; });
        GameObject gate = Make.Obj("StartGate");
        // The start gate stands 5 units ahead of the origin.
        gate.transform.position = new Vector3(0, 0, 5);
        gate.With<MeshRenderer>();
        gate.With<DestroyWhenBehindCamera>();
        Make.Obj("GameMain").With<GameMain>();

        GameObject root = UIRoot();
        root.name = "UIRoot";
        // Hud returns the tutorial animations, distance panel and distance label through out
        // parameters, because GameDirector below needs them.
        Hud(root, dink, gameCamera, out TutorialAnimations tutorialAnimations, out Animation distancePanel, out UILabel distanceLabel);
        Make.Obj("GameDirector").With<GameDirector>(g =>
        {
            // finderName must match the "GameObjectFinder" object that Hud creates under the UI
            // root.
            g.mainCharacter = dink; g.mainCharacterController = controller; g.finderName = "GameObjectFinder";
            g.gameCamera = follow; g.tutorialAnimations = tutorialAnimations;
            g.distancePanel = distancePanel; g.distancePanelLabel = distanceLabel;
            // This must match the clip name that GameOver adds to the game-over panel.
            g.gameOverClipName = "GameOverIn";
            // The same two light objects that InGameQualityManager received.
            g.lightsInGame = new[] { directional, omni };
        });
    }

    static GameObject Hero(Camera gameCamera)
    {
        GameObject dink = Make.Obj("Dink");
        dink.layer = Layer("Player");
        // A kinematic rigidbody lets the hero's collider take part in physics contacts without
        // physics moving it.
        dink.With<Rigidbody>(r => r.isKinematic = true);
        // A 0.6 by 1 box from the feet (y 0) up to y 1.
        dink.With<BoxCollider>(c => { c.center = new Vector3(0, 0.5f, 0); c.size = new Vector3(0.6f, 1f, 0.1f); });
        Animation anim = Make.Clips(dink, 0.6f, "run", "fly");
        // Run and fly loop; run is the default clip, played as soon as the object starts.
        anim["run"].wrapMode = anim["fly"].wrapMode = WrapMode.Loop;
        anim.clip = anim["run"].clip;
        anim.playAutomatically = true;
        Make.Clips(dink, 0.5f, "burn", "jump", "jump_spin");
        Make.Clips(dink, 1f, "death");
        // Each of these clips gets an event at its last frame naming a controller method, so the
        // controller learns when the move finishes.
        Ends(Make.Clips(dink, 0.2f, "jump_land"), "jump_land", "JumpLandEnded");
        Ends(Make.Clips(dink, 0.8f, "roll"), "roll", "RollEnded");
        foreach (string slide in new[] { "slide_sx", "slide_dx", "slide_jump_sx", "slide_jump_dx" })
            Ends(Make.Clips(dink, 0.3f, slide), slide, "LateralSlideEnded");
        AudioSource voice = dink.With<AudioSource>();
        // The mask holds only the GUI layer bit, the layer UIRoot puts the interface on.
        dink.With<SwipeDetector>(s => { s._uiLayers = 1 << Layer("GUI"); s.swipeLength = 50f; });

        OutfitDresser dresser = Body(dink, true);
        Renderer skin = dresser.characterRenderer;
        GameObject fire = Make.Obj("FireCollider", dink);
        fire.tag = "Fire";
        // A trigger tagged "Fire". In the hero's local space it spans x -1 to 1, y -0.5 to 2.5 and
        // z 0 to 6.
        fire.With<BoxCollider>(c => { c.center = new Vector3(0, 1f, 3f); c.size = new Vector3(2f, 3f, 6f); c.isTrigger = true; });
        GameObject magnite = Make.Obj("MagniteArea", dink);
        magnite.tag = "MaginiteEffectArea";
        // The magnet area starts disabled and is handed to PowerUpEffects below.
        BoxCollider magniteArea = magnite.With<BoxCollider>(c => { c.size = new Vector3(8f, 4f, 24f); c.isTrigger = true; c.enabled = false; });
        ParticleSystem[] fireParticles = { Make.Obj("FireParticles", dink).With<ParticleSystem>() };
        GameObject[] fx = new GameObject[8];
        // Index t holds the effect for PowerUpType t. Slot 0 stays null because the loop starts at
        // 1.
        for (int t = 1; t < fx.Length; t++) fx[t] = Make.Obj(((PowerUpType)t) + "Effect", dink, false);

        dink.With<DinkPlayerController>(c =>
        {
            c.skinRenderer = skin; c.dresser = dresser;
            c.stunnedEffect = Make.Obj("StunnedEffect", dink);
            c.pickedUpParticles = Make.Obj("PickedUpParticles", dink).With<ParticleSystem>();
            // Speed starts at 10 and is capped at 30; after a crash it is multiplied by 0.6.
            c.startSpeed = 10f; c.maxSpeed = 30f; c.speedIncrease = 0.2f; c.speedMultiplierAfterCrash = 0.6f;
            c.gravity = 25f; c.deadGravity = 25f; c.jumpSpeed = 9f; c.fallDownWhenRolling = -20f;
            c.lateralSlideSpeed = 12f; c.invincibilityTime = 2f; c.blinkSpeed = 10f;
            // "Spine" is an empty child made here only so burnMixingTransform has a transform.
            c.burningTime = 0.5f; c.burnMixingTransform = Make.Obj("Spine", dink).transform; c.burningParticleEarlyEnd = 0.2f;
            c.fireCollider = fire; c.fireParticles = fireParticles; c.fireCooldownTime = 3f; c.gemCoolDownValue = 0.2f;
        });
        dink.With<PowerUpEffects>(p =>
        {
            p.magniteAreaCollider = magniteArea;
            p.particleSystemActivateFX = Make.Obj("ActivateParticles", dink).With<ParticleSystem>();
            p.particleSystemFX = new ParticleSystem[8];
            p.gameObjectFX = fx;
            // One duration per PowerUpType index, 0 to 7; indices 0 and 3 get zero.
            p.durationTimes = new[] { 0f, 8f, 6f, 0f, 8f, 8f, 8f, 10f };
            p.upgradeDurationTimeBonuses = new[] { 4f, 4f, 4f, 4f, 4f };
            p.characterRenderer = skin;
            // Index 0 has no material, so the array lines up with PowerUpType values 1 to 7, like
            // durationTimes and gameObjectFX.
            p.powerUpMaterials = Enumerable.Range(0, 8).Select(t => t == 0 ? null : new Material(((PowerUpType)t) + " glow")).ToArray();
        });
        dink.With<BulletDetectCollision>(b =>
        {
            // The ray reports obstacles, gems, power-ups and launchers; each bit is shifted by the
            // layer's index.
            b.layerMask = (1 << Layer("Obstacles")) | (1 << Layer("Gems")) | (1 << Layer("PowerUps")) | (1 << Layer("CollidedEventLauncher"));
            b.messageToSendWhenCollisionDetected = "OnCollisionDetected";
            // The ray starts 0.5 up, at the center height of the hero's box collider.
            b.offset = new Vector3(0, 0.5f, 0);
        });
        dink.With<DinkSounds>(s =>
        {
            s.audioSource = voice;
            s.jump = Make.Sounds("jump"); s.slide = Make.Sounds("roll"); s.changeRow = Make.Sounds("change lane");
            s.fire = Make.Sounds("fire"); s.crash = Make.Sounds("crash"); s.collectGem = Make.Sounds("gem");
            s.collectPowerUp = Make.Sounds("power-up box"); s.activatePowerUp = Make.Sounds("power-up");
            s.startWarningPowerUpEffect = Make.Sounds("power-up ending"); s.onDeath = Make.Sounds("death");
        });
        dink.With<DinkHudEffects>(h =>
        {
            h.gameCamera = gameCamera;
            // The particle system and label are prefabs created through Make.Prefab and kept as
            // references for the effects to copy.
            h.hudParticleSystem = Make.Prefab(() => Make.Obj("HudParticles")).With<ParticleSystem>();
            h.gemValueLabelPrefab = Make.Prefab(() => Make.Obj("GemValue")).With<UILabel>();
            h.gemValueLabelPrefab.gameObject.With<ZalvavelUIInGameValueLabel>();
        });
        return dink;
    }

    static GameObject GameOver(GameObject root)
    {
        GameObject panel = Make.Obj("GameOverPanel", root);
        // "GameOverIn" is the clip GameDirector names as its game-over clip. The buttons below
        // replay it in reverse.
        Make.Clips(panel, 0.5f, "GameOverIn");
        GameOverUIManager manager = panel.With<GameOverUIManager>(g =>
        {
            g.levelName = MainMenu;
            g.distanceReachedLabel = Make.Label(panel, "DistanceLabel", "Distance");
            g.distanceReachedValue = Make.Label(panel, "DistanceValue");
            g.gemsCollectedLabel = Make.Label(panel, "GemsLabel", "Gems");
            g.gemsCollectedValue = Make.Label(panel, "GemsValue");
            g.maxEvasionLabel = Make.Label(panel, "EvasionLabel", "Evasion");
            g.maxEvasionValue = Make.Label(panel, "EvasionValue");
            g.totalLabel = Make.Label(panel, "TotalLabel", "Total");
            g.totalValue = Make.Label(panel, "TotalValue");
            g.newRecordLabel = Make.Label(panel, "NewRecordLabel", "New record!");
            // The new-record label pulses between normal size and 1.3 times its size, half a
            // second each way.
            g.newRecordLabel.gameObject.With<TweenScale>(t => { t.to = new Vector3(1.3f, 1.3f, 1f); t.style = UITweener.Style.PingPong; t.duration = 0.5f; });
            g.newRecordParticles = Make.Obj("NewRecordParticles", panel).With<ParticleSystem>();
            g.audioSource = panel.With<AudioSource>();
            g.audioSourceHighScore = Make.Obj("HighScoreAudio", panel).With<AudioSource>();
            g.pointsSound = Make.Sound("points"); g.newHighScoreSound = Make.Sound("new high score");
            g.pointsScrollTime = 2f;
        });
        foreach (string button in new[] { "PlayAgain", "Back" })
            Plays(Make.Widget(panel, button + "Button", button == "Back" ? "Menu" : "Play again"), panel, Direction.Reverse, "GameOverIn")
                .With(p => { p.eventReceiver = panel; p.callWhenFinished = "On" + button + "Complete"; p.disableWhenFinished = DisableCondition.DoNotDisable; });
        // Deactivated until the run ends; GameObjectFinder keeps the reference so it can be shown
        // later.
        panel.SetActiveRecursively(false);
        return panel;
    }

    static void Pause(GameObject root)
    {
        GameObject panel = Panel(root, "PausePanel");
        panel.With<PauseUIManager>(p =>
        {
            p.levelName = MainMenu;
            p.pupupWindow = YesNoWindow(root, "GiveUpWindow");
        });
        Make.Label(panel, "Title", "Paused");
        // Resume plays the panel's animation in reverse, the opposite of the pause button below.
        Plays(Make.Button(panel, "ResumeButton", panel, "OnResume", "Resume"), panel, Direction.Reverse);
        Make.Button(panel, "GiveUpButton", panel, "OnGiveUp", "Give up");
        panel.SetActiveRecursively(false);
        GameObject pause = Make.Widget(root, "PauseButton");
        // With the 960x640 reference, whose half size is 480x320, (430, 280) lies near the top
        // right corner.
        pause.transform.localPosition = new Vector3(430, 280, 0);
        Plays(pause, panel, Direction.Forward);
    }

    static void Ends(Animation anim, string clip, string function)
    {
        // Setting the event time to the clip's length fires the named function on the animated
        // object as the clip ends.
        anim[clip].clip.AddEvent(new AnimationEvent { time = anim[clip].length, functionName = function });
    }

    static GameObject HudButton(GameObject panel, string name, string function, Vector3 position)
    {
        // A null receiver is passed; the image button takes its sprite names from the lower-case
        // button name, such as "firebutton".
        GameObject go = Make.Button(panel, name, null, function);
        go.transform.localPosition = position;
        Make.ImageButton(go, name.ToLowerInvariant());
        Make.Clips(go, 0.3f, "PowerUpButtonBounceAnimation");
        return go;
    }

    static void Hud(GameObject root, GameObject dink, Camera gameCamera, out TutorialAnimations tutorialAnimations, out Animation distancePanel, out UILabel distanceLabel)
    {
        GameObject top = Make.Obj("Top", root);
        UIGrid hearts = Make.Obj("Hearts", top).With<UIGrid>(g => { g.cellWidth = 40f; g.cellHeight = 40f; });
        GameObject heart = Make.Prefab(() => Make.Sprite(null, "Heart", "heart").gameObject);
        InGameHudUIManager hud = Make.Obj("HudManager", root).With<InGameHudUIManager>(h =>
        {
            h.heartGrid = hearts; h.heartPtefab = heart;
            h.gemsLabel = Make.Label(top, "GemsLabel", "0");
            h.gemValueLabel = Make.Label(top, "GemValueLabel");
        });

        GameObject right = Make.Obj("RightPanel", root), left = Make.Obj("LeftPanel", root);
        // Each button exists twice, on the right panel and mirrored on the left panel. They sit at
        // x ±400 and ±280, 250 below center, inside the 480x320 half extents.
        GameObject fireRH = HudButton(right, "FireButton", "FireButtonPressed", new Vector3(400, -250, 0));
        GameObject powerRH = HudButton(right, "PowerUpButton", "PowerUpPressed", new Vector3(280, -250, 0));
        GameObject fireLH = HudButton(left, "FireButton", "FireButtonPressed", new Vector3(-400, -250, 0));
        GameObject powerLH = HudButton(left, "PowerUpButton", "PowerUpPressed", new Vector3(-280, -250, 0));
        // Only the fire buttons get a slider, and it starts full at 1.
        foreach (GameObject fire in new[] { fireRH, fireLH }) fire.With<UISlider>(s => s.sliderValue = 1f);
        Make.Obj("BottomHud", root).With<BottomHudUIManager>(b =>
        {
            b.leftPanel = left; b.rightPanel = right;
            b.fireButtonRH = fireRH.GetComponent<UIImageButton>(); b.powerUpButtonRH = powerRH.GetComponent<UIImageButton>();
            b.fireButtonLH = fireLH.GetComponent<UIImageButton>(); b.powerUpButtonLH = powerLH.GetComponent<UIImageButton>();
            b.distanceLabel = Make.Label(top, "PointsLabel", "0");
        });

        UIPanel bottomLeft = Make.Obj("BottomLeftPanel", root).With<UIPanel>();
        UIPanel tutorialPanel = Make.Obj("TutorialPanel", root).With<UIPanel>();
        Make.Label(tutorialPanel.gameObject, "TutorialMessage").gameObject.With<ZalvavelUITutorialMessage>().transform.localPosition = new Vector3(600, 150, 0);
        // The tutorial panel starts inactive. The finder below passes true to
        // GetComponentsInChildren so the inactive message is still found; without it the array
        // would be empty and [0] would throw.
        tutorialPanel.gameObject.SetActiveRecursively(false);

        GameObject countdown = Make.Obj("Countdown", root);
        Make.Clips(countdown, 0.5f, "PanelOutToDownAnimation");
        UILabel time = Make.Label(countdown, "TimeLabel");
        countdown.With<CountdownUIManager>(c =>
        {
            c.timeLabel = time; c.titleLabel = Make.Label(countdown, "TitleLabel", "Get ready");
            // The countdown runs for 3 seconds.
            c.timer = 3f; c.audioSource = countdown.With<AudioSource>();
            c.threeTowOneSound = Make.Sound("countdown tick"); c.goSound = Make.Sound("go");
            c.goTween = time.gameObject.With<TweenScale>(t =>
            {
                t.from = Vector3.one; t.to = new Vector3(1.5f, 1.5f, 1f); t.duration = 0.5f;
                // The tween starts disabled. When it finishes it sends "OnEndPingPong" back to the
                // countdown object.
                t.eventReceiver = countdown; t.callWhenFinished = "OnEndPingPong"; t.enabled = false;
            });
        });

        Make.Obj("Fps", root).With<HUDFPS>(f => f.label = Make.Label(f.gameObject, "FpsLabel"));
        GameObject shortcut = Make.Obj("MakersShortcut", root);
        shortcut.With<TestChangeScene>();
        Make.Button(shortcut, "ChangeSceneButton", shortcut, "ChangeScene", "Menu").transform.localPosition = new Vector3(430, 220, 0);

        distancePanel = Make.Clips(Make.Obj("DistancePanel", root), 1f, "DistancePanelIn");
        distanceLabel = Make.Label(distancePanel.gameObject, "DistanceLabel");

        GameObject summary = Make.Obj("UpgradesSummary", root);
        summary.With<InGameUpgradesSummaryManager>(s =>
        {
            s.panel = summary.With<UIPanel>();
            s.bkg = Make.Obj("Background", summary).With<UISlicedSprite>();
            s.iconAtlas = Make.Prefab(() => Make.Obj("InGameAtlas")).With<UIAtlas>();
        });

        GameObject tutorials = Make.Obj("TutorialAnimations", root);
        // Each tutorial hand lives under an inactive holder with "Take 001" as its default clip.
        // The Animation is returned so TutorialAnimations can start it.
        Animation TutorialClip(string name)
        {
            GameObject holder = Make.Obj(name, tutorials);
            Animation a = Make.Clips(Make.Obj("Hand", holder), 1f, "Take 001");
            a.clip = a["Take 001"].clip;
            holder.SetActiveRecursively(false);
            return a;
        }
        tutorialAnimations = tutorials.With<TutorialAnimations>(t =>
        {
            t.swipeLeftRightTutorial = TutorialClip("SwipeLeftRight"); t.swipeUpTutorial = TutorialClip("SwipeUp");
            t.swipeDownTutorial = TutorialClip("SwipeDown");
            t.pressFireTutorialLeft = TutorialClip("PressFireLeft"); t.pressFireTutorialRight = TutorialClip("PressFireRight");
            t.leftFireButton = fireLH.transform; t.rightFireButton = fireRH.transform;
        });

        // The game-over panel is built before the finder, which keeps a reference to it.
        GameObject gameOver = GameOver(root);
        Pause(root);

        // Its object name is the finderName GameDirector is given. It gathers the HUD pieces that
        // are hard to reach once deactivated.
        Make.Obj("GameObjectFinder", root).With<GameObjectFinder>(f =>
        {
            f.gameOverPanel = gameOver;
            f.fireButtons = new[] { fireRH, fireLH };
            f.powerupButtons = new[] { powerRH, powerLH };
            f.tutorialPanel = tutorialPanel;
            f.ingameBottomLeftPanel = bottomLeft;
            f.tutorialMessage = tutorialPanel.GetComponentsInChildren<ZalvavelUITutorialMessage>(true)[0];
            f.hudManager = hud;
            f.countdown = countdown;
        });
    }
}
