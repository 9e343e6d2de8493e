// The SideControl scene (build index 1), as the engine would load it from the scene file: the
// managers, the court with the pole and basket, the player, the cameras and light, and the prefabs
// under one inactive "Prefabs" object. Art is a blank placeholder. The court is seen from the side:
// the basket stands at x = -1.1 facing -x, the player stands on the -x side facing +x, and each
// level's camera looks across that line from -z, so the player is on the left of the screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using Slugfest;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Assembles the whole SideControl scene in code. Build first creates the prefab templates, then
/// the managers, camera, court, player and control objects, and finally wires them to each other
/// and runs Loader.Fill over every root. The private helpers below hold the level data and the
/// small object builders that Build uses.
/// </summary>
public static class SideControlScene
{
    // World pose of the basket with the pole at its home (the origin).
    static readonly Vector3 Ring = new Vector3(-1.1f, 3.05f, 0f);
    /// <summary>
    /// Goal point, 0.3 below the ring. Every player spot and every level camera is measured from
    /// here, so moving it shifts them all together.
    /// </summary>
    static readonly Vector3 GoalSpot = new Vector3(-1.1f, 2.75f, 0f);
    // Where static and firing obstacles stand (their handler moves only the other kinds).
    static readonly Vector3 ObstacleSpot = new Vector3(-3.6f, 3.6f, 0f);
    // The release point on the player, the ball's radius and the throw's speed limits: a drag adds
    // ten times its squared length (measured 2 units in front of the camera) to the lowest speed.
    static readonly Vector3 ReleasePoint = new Vector3(0f, 2f, 0.3f);
    /// <summary>
    /// Sphere gives this radius to both ball templates. The speed limits are handed to
    /// BBSideControlHandler by field name near the end of Build.
    /// </summary>
    const float BallRadius = 0.15f, MinThrowSpeed = 0f, MaxThrowSpeed = 8f;

    /// <summary>
    /// Clips pairs these two arrays by index and loops over ClipNames.Length, so ClipLengths must
    /// be at least as long. The "Tap" entry must exist, because Build adds a sound event to that
    /// clip.
    /// </summary>
    static readonly string[] ClipNames = { "Tap", "TapIdleTransit", "Idle", "Throw", "ThrowIdle", "Release", "WalkTap", "Success_1", "Failure" };
    /// <summary>
    /// Lengths are in seconds. "Tap" lasts 1 s, so the TapSound event placed at 0.5 s falls in its
    /// middle.
    /// </summary>
    static readonly float[] ClipLengths = { 1f, 0.3f, 1f, 0.3f, 1f, 0.5f, 1f, 1.9f, 1.6f };

    public static void Build()
    {
        // Only objects created through Root are collected here, and only they get Loader.Fill in
        // the loop near the end. Objects under "Prefabs" are filled by a separate call.
        List<GameObject> roots = new List<GameObject>();
        // Registers a new top-level object in roots as it is created.
        Func<string, GameObject> Root = n => { GameObject go = new GameObject(n); roots.Add(go); return go; };

        // Every template (balls, obstacle, particles, level sets, tutorial, screens) hangs under
        // this one object.
        GameObject prefabs = new GameObject("Prefabs");
        // Deactivated before any child is added, so each template is created already beneath an
        // inactive parent.
        prefabs.SetActive(false);

        // ballMat, handBallMat and fadeMat are later handed to ObjectCollection; trailMat goes to
        // both the manager and ParticleHandler.
        Material ballMat = Mat("BasketBall"), handBallMat = Mat("RendBall"), fadeMat = Mat("BallFadeOut"), trailMat = Mat("BallTrail");
        List<Texture> ballTextures = new List<Texture>();
        List<PlayerMaterials> playerMats = new List<PlayerMaterials>();
        // Five skins are built. Index i of ballTextures and index i of playerMats make up the same
        // skin number.
        for (int i = 0; i < 5; i++)
        {
            ballTextures.Add(new Texture2D("Ball" + i));
            playerMats.Add(new PlayerMaterials { _Player = Mat("Player" + i), _hairBoots = Mat("HairBoots" + i) });
        }

        // ---- prefabs ----
        GameObject ball = Node("BasketBall", prefabs.transform, Vector3.zero);
        // The template ball starts kinematic, without gravity and with its collider off.
        // BBFlickItemHandler receives that same body and collider, so it sees these starting
        // flags.
        Rigidbody ballBody = ball.AddComponent<Rigidbody>();
        ballBody.isKinematic = true;
        ballBody.useGravity = false;
        SphereCollider ballCollider = Sphere(ball, false);
        ballCollider.enabled = false;
        BBFlickItemHandler flick = ball.AddComponent<BBFlickItemHandler>();
        flick._RbBasketBall = ballBody;
        flick._BallCollider = ballCollider;
        // Look puts the ball's renderer and material on the ball; FadeOut then pairs that renderer
        // with the transparent fade material at a speed of 0.01.
        flick._destroyAfterFadeOut = FadeOut(ball, Look(ball, ballMat), fadeMat, 0.01f);
        // The fade component is switched off only on this ball. The firing ball's fade stays
        // enabled and fades at half this speed (0.005).
        flick._destroyAfterFadeOut.enabled = false;

        GameObject firingBall = Node("FiringBall", prefabs.transform, Vector3.zero);
        firingBall.AddComponent<Rigidbody>();
        Sphere(firingBall, false);
        FadeOut(firingBall, Look(firingBall, Mat("FiringBall")), Mat("FiringBallFadeOut"), 0.005f);

        // The template stands at ObstacleSpot. LevelSet hands this same object to every
        // LevelEditor as its obstacle prefab.
        GameObject obstacle = Node("Obstacle", prefabs.transform, ObstacleSpot);
        Box(obstacle, new Vector3(1f, 0.6f, 0.3f), false);   // turned to face along the throw
        Look(obstacle, Mat("Obstacle"));
        ObstacleHandler obstacleHandler = obstacle.AddComponent<ObstacleHandler>();
        // The template's own info describes a static obstacle. Each level's ObstacleInfo list is
        // kept separately in that level's data.
        obstacleHandler._ObstacleInfo = StaticObstacle();
        // The block particle starts inactive, as a child at the obstacle's own position.
        obstacleHandler._GoBlockParticle = Particle("BlockParticle", obstacle.transform, Vector3.zero, false);

        // Active and placed at the ring. ParticleHandler keeps it as its combo goal blast.
        GameObject goalBlast = Particle("GoalBlastOnCombo", prefabs.transform, Ring, true);
        goalBlast.AddComponent<DestroyParticleScript>();
        GameObject swipe = Particle("SwipeParticle", prefabs.transform, Vector3.zero, true);
        GameObject tutorial = Tutorial(prefabs.transform);

        // Each set drops its level 0 before its first draw and hands over to the next set when one
        // level is left, so a set of N levels plays N - 1 of them. The first set's levels are alike,
        // so the first level is the same whatever the draw.
        GameObject firstLevels = LevelSet("FirstLevels", prefabs.transform, obstacle,
            Lv(5, 1, StaticBasket()), Lv(5, 1, StaticBasket()), Lv(5, 1, StaticBasket()));
        // All four easy levels have a static basket, with arc radii 4, 4, 6 and 5. Only the last
        // one adds a static obstacle.
        GameObject easyLevels = LevelSet("EasyLevels", prefabs.transform, obstacle,
            Lv(4, 1, StaticBasket()), Lv(4, 1, StaticBasket()), Lv(6, 1, StaticBasket()), Lv(5, 1, StaticBasket(), StaticObstacle()));
        // The fourth medium level uses arc position 2, where Arc(2) is about (-0.866, 0, 0.5). Its
        // obstacle therefore sits at about (-1.1 - 2.598, 2.75 + 0.45, 1.5) = (-3.70, 3.20, 1.5),
        // three units from the goal along that player's line.
        GameObject mediumLevels = LevelSet("MediumLevels", prefabs.transform, obstacle,
            Lv(5, 1, MovingBasket(geObjectMovementType.Horizontal, 0.5f, 0.8f)),
            Lv(5, 1, MovingBasket(geObjectMovementType.Horizontal, 0.5f, 0.8f)),
            Lv(6, 1, MovingBasket(geObjectMovementType.Vertical, 0.5f, 0.5f)),
            Lv(6, 2, StaticBasket(), MovingObstacle(geObjectMovementType.Vertical, GoalSpot + Arc(2) * 3f + Vector3.up * 0.45f, 0.5f, 0.8f)),
            Lv(7, 1, StaticBasket(), FiringObstacle()));
        // Hard levels add moving baskets (Forward, Horizontal, LeftRotation with zero reach,
        // Vertical). They also add an obstacle that moves up and down from ObstacleSpot + left =
        // (-4.6, 3.6, 0), plus a firing obstacle.
        GameObject hardLevels = LevelSet("HardLevels", prefabs.transform, obstacle,
            Lv(7, 1, MovingBasket(geObjectMovementType.Forward, 0.4f, 0.5f)),
            Lv(7, 1, MovingBasket(geObjectMovementType.Forward, 0.4f, 0.5f)),
            Lv(8, 1, MovingBasket(geObjectMovementType.Horizontal, 0.5f, 0.8f), MovingObstacle(geObjectMovementType.Vertical, ObstacleSpot + Vector3.left, 0.6f, 0.8f)),
            Lv(6, 1, MovingBasket(geObjectMovementType.LeftRotation, 0.3f, 0f)),
            Lv(7, 1, MovingBasket(geObjectMovementType.Vertical, 0.5f, 0.5f), FiringObstacle()));

        // ---- managers ----
        GameObject managerGo = Root("BBGameManager");
        // The manager and AddsHandlerScript share one object.
        BBGameManager manager = managerGo.AddComponent<BBGameManager>();
        managerGo.AddComponent<AddsHandlerScript>();

        SoundHandler sound = Root("SoundHandler").AddComponent<SoundHandler>();
        // Reflection gives every public AudioClip field of SoundHandler a clip named after the
        // field, with its first three characters dropped. A field whose name is shorter than three
        // characters would make Substring throw.
        foreach (FieldInfo f in typeof(SoundHandler).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, new AudioClip(f.Name.Substring(3)));
        // Music, one-shot sounds and the ball tap each get their own AudioSource on a separate
        // child. Only the music source loops.
        sound._MusicSource = Node("Music", sound.transform, Vector3.zero).AddComponent<AudioSource>();
        sound._MusicSource.loop = true;
        sound._SoundSource = Node("Sounds", sound.transform, Vector3.zero).AddComponent<AudioSource>();
        sound._AsBallTapSource = Node("BallTap", sound.transform, Vector3.zero).AddComponent<AudioSource>();

        DataHandler data = Root("DataHandler").AddComponent<DataHandler>();

        // One orthographic camera renders all three UI canvases.
        Camera uiCamera = Root("UICamera").AddComponent<Camera>();
        uiCamera.orthographic = true;
        EventSystem events = Root("EventSystem").AddComponent<EventSystem>();
        events.gameObject.AddComponent<StandaloneInputModule>();
        GUIHandler gui = Root("GUIHandler").AddComponent<GUIHandler>();
        // The sorting orders are 0, 1 and 2, so popup screens draw over sub screens, which draw
        // over main screens.
        gui._MainScreenManager = Manager(gui.transform, "Main", 0, events, uiCamera);
        gui._SubScreenManager = Manager(gui.transform, "Sub", 1, events, uiCamera);
        gui._PopupScreenManager = Manager(gui.transform, "Popup", 2, events, uiCamera);

        ObjectCollection collection = Root("ObjectCollection").AddComponent<ObjectCollection>();

        LevelHandler levels = Root("LevelHandler").AddComponent<LevelHandler>();
        levels._GoFirstLevels = firstLevels;
        // Each difficulty holds a one-element list containing the single set built above.
        levels._GoEasyLevels = new List<GameObject> { easyLevels };
        levels._GoMediumLevels = new List<GameObject> { mediumLevels };
        levels._GoHardLevels = new List<GameObject> { hardLevels };
        BBLevelManager spots = levels.gameObject.AddComponent<BBLevelManager>();
        // The arc settings give five positions per arc, with radii running from 4 to 8 in steps of
        // 1.
        spots._iNoOfPosInArc = 5;
        spots._iStartRadius = 4;
        spots._iEndRadius = 8;
        spots._iRadiusIncrementFactor = 1;
        // Fixed player spots for (radius, position) = (4,1), (5,1), (6,2) and (7,1).
        // PlayerSpot(5,1), for example, is (-6.1, 0, 0).
        spots.mListV3ControllerPos = new List<Vector3> { PlayerSpot(4, 1), PlayerSpot(5, 1), PlayerSpot(6, 2), PlayerSpot(7, 1) };

        GameModeHandler modes = Root("GameModeHandler").AddComponent<GameModeHandler>();
        Root("AcheivementsManager").AddComponent<AcheivementsManager>();

        GameObject bonusGo = Root("BonusTimer");
        WaitForBonus wait = bonusGo.AddComponent<WaitForBonus>();
        // 3600 s is one hour, matching the hourly-rewards flag on the BonusTimer beside it.
        wait._WaitForSeconds = 3600;
        BonusTimer bonus = bonusGo.AddComponent<BonusTimer>();
        bonus.mWaitForBonus = wait;
        bonus._isHourlyRewards = true;

        DailyRewards_G daily = Root("DailyRewards_G").AddComponent<DailyRewards_G>();
        // 86400 s is one day. Both second counters start at a full day, over a five-day cycle.
        daily.mISecValue = 86400;
        daily.mLSeconds = 86400;
        daily._iNumberOfDays = 5;

        ParticleHandler particles = Root("ParticleHandler").AddComponent<ParticleHandler>();
        particles._GoGoalBlastOnCombo = goalBlast;
        particles._BallTrailMaterial = new List<Material> { trailMat };

        // ---- light and cameras ----
        GameObject lightGo = Root("Directional Light");
        // The light is pitched down 50° and turned -30° about y. DataHandler keeps the only light
        // in its list.
        lightGo.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
        Light sun = lightGo.AddComponent<Light>();
        sun.shadowStrength = 0.5f;
        data._GoDirectionalLight = new List<Light> { sun };

        GameObject mainCamGo = Root("Main Camera");
        mainCamGo.tag = "MainCamera";
        // The main camera starts at the view of level (5,1). Every first-set level uses that view,
        // so the first frame matches whichever level is drawn. For (5,1) the position is (-3.6,
        // 2.8, -9.5), pitched 5° down and looking along +z.
        CamInfo firstView = View(5, 1);
        mainCamGo.transform.position = firstView._Postion;
        mainCamGo.transform.rotation = firstView._Rotation;
        mainCamGo.AddComponent<Camera>();
        mainCamGo.AddComponent<CameraShake>();

        // As a child at local zero, the particle camera moves with the main camera. MouseDragg
        // renders the swipe particle through it.
        GameObject particleCamGo = Node("ParticleCamera", mainCamGo.transform, Vector3.zero);
        MouseDragg swipeTrail = particleCamGo.AddComponent<MouseDragg>();
        swipeTrail._CameraToRenderParticle = particleCamGo.AddComponent<Camera>();
        swipeTrail._SwipeParticle = swipe;
        // Sits 5 units in front of the particle camera. ScreenTouchEffect is pointed at this
        // object.
        GameObject camParticle = Node("CameraParticle", particleCamGo.transform, new Vector3(0f, 0f, 5f));
        camParticle.AddComponent<CameraClickSlugFest>()._fspeed = 0.05f;
        particleCamGo.AddComponent<ScreenTouchEffect>()._GoToTranform = camParticle;
        CameraParticlesParent sparks = camParticle.AddComponent<CameraParticlesParent>();
        sparks._ParticleChild = new ParticleChildSlugFest[2];
        // The two sparks sit at local x = -1 and 1 (i * 2 - 1) and y = 1, and both move at speed
        // 0.05.
        for (int i = 0; i < 2; i++)
            sparks._ParticleChild[i] = new ParticleChildSlugFest { _TrParticleObject = Particle("Spark" + i, camParticle.transform, new Vector3(i * 2f - 1f, 1f, 0f), true).transform, _fspeed = 0.05f };
        // The two-element array set by field name matches the two spark children.
        Loader.Set(sparks, "mValueSet", new Vector3[2]);

        // ---- the court, the pole and the basket ----
        GameObject court = Root("Basketcourt");
        // The 1-unit-high box centred at y = -0.5 has its top at y = 0, the height every player
        // spot is flattened to.
        court.transform.position = new Vector3(0f, -0.5f, 0f);
        Box(court, new Vector3(100f, 1f, 100f), false);
        Look(court, Mat("Court"));
        // A thin trigger slab whose world centre is at y = 0.3 and whose thickness is 0.1, so it
        // spans y = 0.25 to 0.35 across the whole court.
        Box(At("base-1", court.transform, new Vector3(0f, 0.3f, 0f)), new Vector3(100f, 0.1f, 100f), true);

        GameObject pole = Root("BasketPole");
        BasketHandler basket = pole.AddComponent<BasketHandler>();
        basket._BasketInfo = StaticBasket();
        Look(At("Pole", pole.transform, new Vector3(0f, 1.75f, 0f)), Mat("Pole"));
        // The board stands at x = -0.6, 0.5 behind the ring on the side away from the player. Its
        // 0.1 thickness along x makes it face the throw.
        GameObject board = At("Board", pole.transform, new Vector3(-0.6f, 3.5f, 0f));
        Box(board, new Vector3(0.1f, 1.1f, 1.8f), false);
        Look(board, Mat("Board"));
        // At sets a world position, so passing the board's own position puts the blink mesh
        // exactly on the board.
        GameObject boardBlink = At("BoardBlink", board.transform, board.transform.position);
        Look(boardBlink, Mat("BoardBlink"));
        // Rim bar at x = -1.45, the ring's near edge toward the player, running 0.7 across z.
        Box(At("Ring_01", pole.transform, Ring + new Vector3(-0.35f, 0f, 0f)), new Vector3(0.06f, 0.06f, 0.7f), false);
        // A 0.6 × 0.6 trigger, 0.15 above the ring height.
        Box(At("RingCollider", pole.transform, Ring + new Vector3(0f, 0.15f, 0f)), new Vector3(0.6f, 0.1f, 0.6f), true);
        GameObject goal = At("Goal", pole.transform, GoalSpot);
        goal.transform.rotation = Quaternion.Euler(0f, 180f, 0f);   // its right points at the player's side
        Box(goal, new Vector3(0.2f, 0.05f, 0.2f), true);
        // All three ring effects start inactive at the ring. The flame carries its own looping
        // AudioSource.
        particles._GoRingflamePArticle = Particle("RingFlameParticle", pole.transform, Ring, false);
        particles._GoRingFire = Particle("RingFire", pole.transform, Ring, false);
        particles._GoRingFlame = Particle("RingFlame", pole.transform, Ring, false);
        particles._GoRingFlame.AddComponent<AudioSource>().loop = true;

        // ---- the player ----
        GameObject player = Root("Player");
        PlayerHandler playerHandler = player.AddComponent<PlayerHandler>();
        // PlayerHandler measures from the Goal object at GoalSpot. Its start info (radius 5,
        // position 1) matches the first set's levels.
        playerHandler._TrGoal = goal.transform;
        playerHandler._PlayerInfo = new PlayerInfo { _iArcRadius = 5, _iPosNumber = 1 };
        player.transform.position = PlayerSpot(5, 1);
        // A 90° yaw turns the player's forward from +z to +x, toward the basket.
        player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        GameObject model = Node("PlayerModel", player.transform, Vector3.zero);
        Animation playerAnim = Clips(model);
        // ballTapSound is put on the same object as the Animation whose Tap clip carries the
        // TapSound event.
        model.AddComponent<ballTapSound>();
        // The dribble: the ball touches the floor half way through the clip.
        playerAnim["Tap"].clip.events = new[] { new AnimationEvent { time = 0.5f, functionName = "TapSound" } };
        PlayerBallTextureChanging skins = player.AddComponent<PlayerBallTextureChanging>();
        skins._GoPlayerBody = Part("Body", model.transform, new Vector3(0f, 1.1f, 0f));
        skins._GoPlayerHeir = Part("Hair", model.transform, new Vector3(0f, 1.9f, 0f));
        skins._GoPlayerLeftBoot = Part("LeftBoot", model.transform, new Vector3(-0.15f, 0.05f, 0f));
        skins._GoPlayerRightBoot = Part("RightBoot", model.transform, new Vector3(0.15f, 0.05f, 0f));
        // The hand ball sits at ReleasePoint in the model's local space. This is also the default
        // local position handed to BBSideControlHandler.
        GameObject handBall = Node("HandBall", model.transform, ReleasePoint);
        Renderer handBallLook = Look(handBall, handBallMat);
        skins._GoPlayerBall = handBall.transform;

        GameObject successCam = Root("PlayerSuccessCamera");
        // Placed at z = -40, far behind the court and the level cameras. Its own animated player
        // stands 4 units ahead of it and 1.5 lower, at floor level. The whole rig starts inactive.
        successCam.transform.position = new Vector3(0f, 1.5f, -40f);
        successCam.AddComponent<Camera>();
        GameObject successPlayer = Node("SuccessPlayer", successCam.transform, new Vector3(0f, -1.5f, 4f));
        Animation successAnim = Clips(successPlayer);
        GameObject successBall = Node("SuccessBall", successPlayer.transform, ReleasePoint);
        Look(successBall, handBallMat);
        // The success rig's ball is a second object. It uses the same hand-ball material but its
        // own transform.
        skins._GoBall = successBall.transform;
        successCam.SetActive(false);

        GameObject control = Root("BBSideControlHandler");
        BBSideControlHandler side = control.AddComponent<BBSideControlHandler>();
        side._AnimPlayer = playerAnim;
        side._GOBaSketBall = handBall;
        side._Ground = court.transform;
        // Ten trajectory dots and ten previous-throw dots are made in pairs, all at the handler's
        // origin.
        List<Transform> dots = new List<Transform>();
        Transform[] ghostDots = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            dots.Add(Part("Dot" + i, control.transform, Vector3.zero));
            ghostDots[i] = Part("PrevDot" + i, control.transform, Vector3.zero);
        }
        // These private fields are filled by their string names. Each string must match a field in
        // BBSideControlHandler.
        Loader.Set(side, "mListtransdots", dots);
        Loader.Set(side, "mTrPrevsArrTrDotList", ghostDots);
        // The idle ball and the throw ball are the same renderer, the one on the hand ball.
        Loader.Set(side, "mRendIdleAnimBall", handBallLook);
        Loader.Set(side, "mRendAnimThrowBall", handBallLook);
        Loader.Set(side, "mV3DefaultBallLocalPos", ReleasePoint);
        Loader.Set(side, "mfMinVelocityMag", MinThrowSpeed);
        Loader.Set(side, "mfMaxVelocityMag", MaxThrowSpeed);

        // An empty object. ObjectCollection keeps it as the cloth collider.
        GameObject cloth = Root("ClothCollider");

        // ---- the menu fly-through and the walk-in ----
        GameObject camHandler = Root("CameraHandler");
        CameraMovement flyThrough = camHandler.AddComponent<CameraMovement>();
        // The moving camera starts where the first shot begins, (-12, 5, -14).
        GameObject movingCam = Node("MovingCamera", camHandler.transform, new Vector3(-12f, 5f, -14f));
        movingCam.AddComponent<Camera>();
        flyThrough._GoCamera = movingCam;
        flyThrough._GoMainCam = mainCamGo;
        // Each shot moves the camera from its start to its end position and turns it between two
        // Euler rotations. The last two numbers are the move speed and the turn speed.
        flyThrough._CamMove = new List<CameraMovingInfo>
        {
            Shot(new Vector3(-12f, 5f, -14f), new Vector3(2f, 5f, -14f), new Vector3(15f, 10f, 0f), new Vector3(15f, 0f, 0f), 2f, 2f),
            Shot(new Vector3(4f, 2.5f, -6f), new Vector3(4f, 2.5f, -2f), new Vector3(8f, 340f, 0f), new Vector3(8f, 300f, 0f), 1f, 10f),
            Shot(new Vector3(-6f, 8f, -16f), new Vector3(-6f, 5f, -10f), new Vector3(25f, 10f, 0f), new Vector3(15f, 10f, 0f), 1.5f, 2.5f),
        };
        // The walker starts at (-9, 0, -8), the same point given as its start position, and walks
        // 4 units along +z to (-9, 0, -4).
        GameObject walker = Node("PlayerWalk", camHandler.transform, new Vector3(-9f, 0f, -8f));
        Clips(walker);
        PlayerWalking walk = walker.AddComponent<PlayerWalking>();
        walk.enabled = false;   // TapToPlay switches it on
        walk._fSpeed = 2f;
        walk._TrCamera = movingCam.transform;
        walk._V3PlayerStartPosi = new Vector3(-9f, 0f, -8f);
        walk._V3PlayerEndPosition = new Vector3(-9f, 0f, -4f);
        walk._V3CamStartPosition = new Vector3(-9f, 1.7f, -12f);
        walk._V3CamEndPosition = new Vector3(-9f, 1.7f, -11f);
        // The initial and end camera rotations are all the same 5° downward pitch.
        walk._V3InitialCamRotation = walk._V3CamEndRotation = walk._V3FinalCamEndRotation = new Vector3(5f, 0f, 0f);
        // The walk finishes at the main camera's starting view of level (5,1), so the handover
        // lands on the pose the main camera already has.
        walk._V3CamLevelPosition = firstView._Postion;
        walk._V3CamLevelRotation = firstView._Rotation.eulerAngles;
        flyThrough._mPlayer = walker;
        modes._PlayerWalkingScript = walk;
        modes._CameraMovingScript = flyThrough;

        // ---- cross references ----
        manager._Goball = ball;
        manager._GoBallFiring = firingBall;
        manager._GoPlayer = model;
        manager._MaBallTrialMaterial = trailMat;
        manager._GoPlayerSuccessFail = successPlayer;
        manager._PlayerSuccessFailAnim = successAnim;
        manager._TutorialPage = tutorial;
        manager.mboardBlinkmesh = boardBlink;

        // ObjectCollection gathers the scene's shared objects: the player root (as both controller
        // and player), the cameras, the pole, the goal, the materials and the skins.
        collection._TrController = player.transform;
        collection._TrUserCamera = mainCamGo.transform;
        collection._TrMainBasketPole = pole.transform;
        collection._GoClothCollider = cloth;
        collection._GoMovingCam = movingCam;
        collection._GoMainCam = mainCamGo;
        collection._ScrSideControllHandler = side;
        collection._ListPlayerMaterial = playerMats;
        collection._GoGoalObject = goal;
        collection._UICamera = uiCamera;
        collection._GoPlayer = player;
        collection._BallTextures = ballTextures;
        collection._MaBasketBall = ballMat;
        collection._MaRendBall = handBallMat;
        collection._MaBallFadeOut = fadeMat;
        // The success camera's Camera component is fetched from its object.
        collection._PlayerSuccessCamera = successCam.GetComponent<Camera>();
        collection._PLayerSuccessAnimation = successAnim;

        // Runs after the three ScreenManagers exist, because it is given them along with the
        // prefab root.
        Screens.Build(gui._MainScreenManager, gui._SubScreenManager, gui._PopupScreenManager, prefabs.transform);

        // Must come after all wiring. The Empty calls below need to follow it, because they clear
        // what Fill left in fields that must start empty.
        foreach (GameObject root in roots) Loader.Fill(root);
        Loader.Fill(prefabs);
        // References that only the game sets while it runs stay empty, as in the scene file.
        Empty(manager, "_GoCreatedBall");
        Empty(side, "_GoThrowedBall");
        Empty(levels, "_GoLevelLoaded");
        Empty(collection, "_PlayerSelectionScript", "_BallSelectionScript");
        Empty(gui, "_SmScoreManager");
        // The true argument includes inactive objects, so screens under the inactive prefab root
        // are reached too.
        foreach (GUIItemsManager screen in prefabs.GetComponentsInChildren<GUIItemsManager>(true)) Empty(screen, "_ScreenManager");
    }

    // ---- level data ----

    // The horizontal direction from the goal to the player at arc position n (PlayerHandler's rule).
    static Vector3 Arc(int n) { return Quaternion.Euler(0f, 30f * (n - 1), 0f) * Vector3.left; }

    /// <summary>
    /// Worked example for PlayerSpot(6, 2): GoalSpot + (-0.866, 0, 0.5) × 6 = (-6.30, 2.75, 3.0).
    /// Flattening y gives (-6.30, 0, 3.0).
    /// </summary>
    static Vector3 PlayerSpot(int radius, int n)
    {
        Vector3 p = GoalSpot + Arc(n) * radius;
        p.y = 0f;
        return p;
    }

    // A side view across the line from the player to the goal, the player on the left.
    static CamInfo View(int radius, int n)
    {
        // Yaw 30(n - 1) is applied both to the view and to the offset below. Because of that, the
        // camera's forward always stays at right angles to Arc(n). For n = 2 its forward is (0.5,
        // 0, 0.866), whose dot product with (-0.866, 0, 0.5) is 0.
        Quaternion turn = Quaternion.Euler(5f, 30f * (n - 1), 0f);
        Vector3 middle = (GoalSpot + PlayerSpot(radius, n)) * 0.5f;
        // The midpoint between goal and player, raised to a fixed 2.8.
        middle.y = 2.8f;
        // The camera backs off radius + 4.5 units, so farther spots get wider views. Radius 5
        // gives 9.5.
        return new CamInfo { _Postion = middle - Quaternion.Euler(0f, 30f * (n - 1), 0f) * Vector3.forward * (radius + 4.5f), _Rotation = turn };
    }

    static Level Lv(int radius, int n, BasketInfo basket, params ObstacleInfo[] obstacles)
    {
        // A level's camera is always derived from its own player spot. Changing radius or n moves
        // both together.
        return new Level
        {
            _PlayerInfo = new PlayerInfo { _iArcRadius = radius, _iPosNumber = n },
            _BasketInfo = basket,
            _liObstacleInfo = new List<ObstacleInfo>(obstacles),
            _liCamInfo = View(radius, n),
        };
    }

    // Swings between -1 and 1 and back, forever.
    static AnimationCurve Swing()
    {
        // The keys run from -1 at time 0 to +1 at time 1, and ping-pong wrapping repeats that
        // swing in both time directions.
        return new AnimationCurve(new Keyframe(0f, -1f), new Keyframe(1f, 1f)) { preWrapMode = WrapMode.PingPong, postWrapMode = WrapMode.PingPong };
    }

    /// <summary>
    /// Static baskets also carry the swing curve.
    /// </summary>
    static BasketInfo StaticBasket() { return new BasketInfo { _eObjectType = geObjectType.Static, _Curve = Swing() }; }

    static BasketInfo MovingBasket(geObjectMovementType how, float speed, float reach)
    {
        // The delay of 1 is fixed. The speed and reach come from the caller. LeftRotation in the
        // hard set passes a reach of 0.
        return new BasketInfo { _eObjectType = geObjectType.Dynamic, _eObjectMovementType = how, _fSpeed = speed, _fDifference = reach, _fDelay = 1f, _Curve = Swing() };
    }

    static ObstacleInfo StaticObstacle()
    {
        // A static obstacle at ObstacleSpot, with a 2 s firing delay set even though it does not
        // fire.
        return new ObstacleInfo { _eObjectType = geObjectType.Static, _fDefaultPos = ObstacleSpot, _Curve = Swing(), _FlTimeDelayToFire = 2f };
    }

    static ObstacleInfo MovingObstacle(geObjectMovementType how, Vector3 home, float speed, float reach)
    {
        return new ObstacleInfo { _eObjectType = geObjectType.Dynamic, _eObjectMovementType = how, _fDefaultPos = home, _fSpeed = speed, _fDifference = reach, _Curve = Swing(), _FlTimeDelayToFire = 2f };
    }

    static ObstacleInfo FiringObstacle()
    {
        // Firing is the only case that turns on _BoIsFiringObstacle. It fires 3 balls at velocity
        // 4 with a projection angle of 0, every 2 s.
        return new ObstacleInfo
        {
            _eObjectType = geObjectType.Dynamic, _eObjectMovementType = geObjectMovementType.Firing, _fDefaultPos = ObstacleSpot, _Curve = Swing(),
            _BoIsFiringObstacle = true, _IFiringBallsCount = 3, _FlVelocityToFireObject = 4f, _FlTimeDelayToFire = 2f, _FlProjectionAngle = 0f,
        };
    }

    static GameObject LevelSet(string name, Transform prefabs, GameObject obstacle, params Level[] levels)
    {
        // The set object sits directly under the prefab root, at local zero.
        GameObject set = Node(name, prefabs, Vector3.zero);
        LevelEditor editor = set.AddComponent<LevelEditor>();
        editor._Levels = new List<Level>(levels);
        editor._GoObstaclePrefab = obstacle;
        // The current level starts at 1.
        editor._iCurrentLevel = 1;
        set.AddComponent<LevelEditorSwapper>();
        return set;
    }

    static CameraMovingInfo Shot(Vector3 from, Vector3 to, Vector3 fromRot, Vector3 toRot, float speed, float turnSpeed)
    {
        // Packs the six values in the order Shot receives them.
        return new CameraMovingInfo { _V3Startposi = from, _V3EndPosi = to, _V3StartRotation = fromRot, _V3Endrotation = toRot, _flMovingSpeed = speed, _flRotationSpeed = turnSpeed };
    }

    // ---- small builders ----

    static Material Mat(string name) { return new Material { name = name }; }

    static GameObject Node(string name, Transform parent, Vector3 localPosition)
    {
        // Node sets the local position relative to the parent. At, below, sets a world position
        // instead.
        GameObject go = Loader.Child(parent, name);
        go.transform.localPosition = localPosition;
        return go;
    }

    static GameObject At(string name, Transform parent, Vector3 position)
    {
        GameObject go = Loader.Child(parent, name);
        go.transform.position = position;
        return go;
    }

    static GameObject Particle(string name, Transform parent, Vector3 position, bool active)
    {
        // The effect is created first and its active state is set last, so it can be placed in
        // either state.
        GameObject go = At(name, parent, position);
        go.AddComponent<ParticleSystem>();
        go.SetActive(active);
        return go;
    }

    static Transform Part(string name, Transform parent, Vector3 localPosition)
    {
        // Each part gets a material named after the part itself.
        GameObject go = Node(name, parent, localPosition);
        Look(go, Mat(name));
        return go.transform;
    }

    static MeshRenderer Look(GameObject go, Material material)
    {
        // Uses sharedMaterial, so every object given the same Material shares that one instance.
        MeshRenderer r = go.AddComponent<MeshRenderer>();
        r.sharedMaterial = material;
        return r;
    }

    static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider b = go.AddComponent<BoxCollider>();
        b.size = size;
        b.isTrigger = trigger;
        return b;
    }

    static SphereCollider Sphere(GameObject go, bool trigger)
    {
        // Every sphere gets BallRadius. No caller can pass another size.
        SphereCollider s = go.AddComponent<SphereCollider>();
        s.radius = BallRadius;
        s.isTrigger = trigger;
        return s;
    }

    static DestroyAfterFadeOut FadeOut(GameObject go, Renderer look, Material transparent, float speed)
    {
        // Pairs the renderer that fades with the transparent material and the fade speed.
        DestroyAfterFadeOut fade = go.AddComponent<DestroyAfterFadeOut>();
        fade._BallRender = look;
        fade._BallTransparentMaterial = transparent;
        fade._fSpeedToFadeOut = speed;
        return fade;
    }

    static Animation Clips(GameObject go)
    {
        // Builds one clip per name and registers it under that same name. Callers can then look
        // clips up by name, as Build does with anim["Tap"].
        Animation anim = go.AddComponent<Animation>();
        for (int i = 0; i < ClipNames.Length; i++) anim.AddClip(new AnimationClip(ClipLengths[i]) { name = ClipNames[i] }, ClipNames[i]);
        return anim;
    }

    static ScreenManager Manager(Transform parent, string name, int order, EventSystem events, Camera uiCamera)
    {
        // Each screen manager is a child canvas of the GUI handler, drawn through the UI camera.
        GameObject go = Loader.Child(parent, name, true);
        Canvas canvas = go.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.worldCamera = uiCamera;
        canvas.sortingOrder = order;
        ScreenManager screens = go.AddComponent<ScreenManager>();
        screens._EventSystem = events;
        screens._Camera = uiCamera;
        screens._DefaultScreen = "";
        return screens;
    }

    // The first-round lesson: a hand that presses, drags along a dotted arc and lets go.
    static GameObject Tutorial(Transform prefabs)
    {
        // The page is an extra canvas under the prefab root, and the manager keeps it as
        // _TutorialPage.
        GameObject page = Loader.Child(prefabs, "Tutorial", true);
        page.AddComponent<Canvas>();
        TutorialScript lesson = page.AddComponent<TutorialScript>();
        lesson._GoHandRelease = Ui("HandRelease", page.transform, 0f, 0f);
        lesson._HandPressImg = Ui("HandPress", page.transform, 0f, 0f);
        // The press image is drawn at 0.3 scale on x and y.
        lesson._HandPressImg.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
        lesson._HandImg = Ui("Hand", page.transform, 0f, 0f);
        // The left end sits 100 units along x. The middle sits halfway at 50, and the "Up" point
        // is 80 above the middle.
        lesson._GoLefEnd = Ui("LeftEnd", page.transform, 100f, 0f);
        lesson._GoMiddle = Ui("Middle", page.transform, 50f, 0f);
        lesson._GoUp = Ui("Up", page.transform, 50f, 80f);
        lesson._PathImg = new List<GameObject>();
        // All five path dots start at the page origin.
        for (int i = 0; i < 5; i++) lesson._PathImg.Add(Ui("PathDot" + i, page.transform, 0f, 0f));
        return page;
    }

    static GameObject Ui(string name, Transform parent, float x, float y)
    {
        // Each image sits at (x, y) in its parent's local space, with z = 0.
        GameObject go = Loader.Child(parent, name, true);
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.AddComponent<Image>();
        return go;
    }

    // Clears a reference the scene leaves empty, removing the placeholder Fill made for it.
    static void Empty(Component c, params string[] fields)
    {
        foreach (string field in fields)
        {
            // The value is read before it is cleared, so the object placed there can still be
            // found and destroyed.
            object placeholder = Loader.Get(c, field);
            Loader.Set(c, field, null);
            // If the placeholder is a component, its whole GameObject is destroyed. If the field
            // was already null, nothing is destroyed.
            GameObject go = placeholder as GameObject ?? (placeholder as Component)?.gameObject;
            if (go) UnityEngine.Object.DestroyImmediate(go);
        }
    }
}
