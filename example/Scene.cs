// The game's scene built in code, as the Unity scene holds it: camera, managers, services, ground, ball, hoops and backgrounds.
using System.Collections.Generic;
using System.Linq;
using EVROLIN;
using FH.Core.Gameplay.HelperComponent;
using FMod;
using UnityEngine;
using WellaZo;

public static partial class Scene
{
    /// <summary>
    /// Used both for the ball's collider radius and for its start height, and the host uses it for
    /// its floor. With the ground at -4.5, the ball starts at -4.15.
    /// </summary>
    public const float BallRadius = 0.35f;
    /// <summary>
    /// Six ball sprites ("Ball 1" to "Ball 6"), six ball product ids and six unlock states all come
    /// from this one count.
    /// </summary>
    private const int BallsCount = 6;
    /// <summary>
    /// Three backgrounds; their required ball counts are i * 2, so 0, 2 and 4.
    /// </summary>
    private const int BackgroundsCount = 3;

    // What the host reads and touches while it plays.
    public static GameObject ball;
    /// <summary>
    /// Its y plus BallRadius gives both the ball's start height and the host's floor.
    /// </summary>
    public static GameObject ground;
    public static GameObject canvas;

    private static Entry entry;
    private static GameStageChangeHandler stageHandler;
    /// <summary>
    /// Held as Component because its type is looked up by reflection in BuildServices.
    /// </summary>
    private static Component purchaser;
    private static AskRatingController askRating;
    private static AdmobInterstitialController admob;
    private static InterstitialAdsController interstitial;
    private static PauseGameOnLostFocus pauseOnLostFocus;
    private static LifeTimeMusic music;
    private static ScreenshotSharer screenshotSharer;
    private static CommonSoundFxController coinSound;
    private static CommonSoundFxController unboxSound;
    private static CommonSoundFxController selectSound;
    private static ConfettiTriggerer confettiTriggerer;
    private static BallHide ballHide;
    /// <summary>
    /// Both sprite arrays are filled at the top of Build, before any build step reads them.
    /// </summary>
    private static Sprite[] ballSprites;
    private static Sprite[] backgroundSprites;

    /// <summary>
    /// The order matters. The sprite arrays are filled first because BuildGame, BuildWorld and
    /// BuildBackgrounds read them. BuildGame then creates entry and stageHandler, which
    /// BuildServices and BuildWorld write into.
    /// </summary>
    public static void Build()
    {
        ballSprites = Enumerable.Range(1, BallsCount).Select(i => Art("Ball " + i)).ToArray();
        backgroundSprites = Enumerable.Range(1, BackgroundsCount).Select(i => Art("Background " + i)).ToArray();

        BuildCamera();
        BuildGame();
        BuildServices();
        BuildWorld();
        BuildUi();
    }

    private static void BuildCamera()
    {
        GameObject cameraObject = Obj("Main Camera", null, new Vector3(0, 0, -10));
        cameraObject.tag = "MainCamera";
        var camera = cameraObject.AddComponent<Camera>();
        // An orthographic size of 5 shows 10 units of height. With aspect 0.5625, the width is 10
        // × 0.5625 = 5.625 units.
        camera.orthographicSize = 5;
        camera.aspect = 0.5625f;
        cameraObject.AddComponent<ScreenWidth>();
        var perlinShake = cameraObject.AddComponent<PerlinShake>();
        var shakeTriggerer = cameraObject.AddComponent<CameraShakeTriggerer>();
        Set(shakeTriggerer, "perlinShake", perlinShake);
        Set(shakeTriggerer, "ballMinYVelMagnitude", 2f);
        Set(shakeTriggerer, "ballMaxYVelMagnitude", 15f);
        Set(shakeTriggerer, "shakeMinMagnitude", 0.05f);
        Set(shakeTriggerer, "shakeMaxMagnitude", 0.3f);
    }

    private static void BuildGame()
    {
        GameObject game = Obj("Game");
        // The game's core components all sit on the one "Game" object, and each is also stored on
        // entry.
        entry = game.AddComponent<Entry>();
        entry.appIdIos = "000000000";
        entry.gameStages = game.AddComponent<GameStages>();
        entry.gameModes = game.AddComponent<GameModes>();
        entry.gameClock = game.AddComponent<GameClock>();
        Set(entry.gameClock, "minScoreToSecondChance", 5);
        Set(entry.gameClock, "minHighScoreRatioToSecondChance", 0.5f);
        entry.scoreManager = game.AddComponent<ScoreManager>();
        Set(entry.scoreManager, "TEST_highScoreArcade", 150);
        Set(entry.scoreManager, "TEST_highScoreTime", 100);
        Set(entry.scoreManager, "TEST_highScoreWind", 50);
        entry.coinsManager = game.AddComponent<CoinsManager>();
        Set(entry.coinsManager, "TEST_totalCoins", 1000);
        entry.ballsInfo = game.AddComponent<BallsInfo>();
        // One ball info per sprite, named after its sprite, so the list follows the order "Ball 1"
        // to "Ball 6".
        Set(entry.ballsInfo, "ballsInfo", ballSprites.Select(sprite => F("name", sprite.name, "sprite", sprite)));
        entry.timeScaleManager = game.AddComponent<TimeScaleManager>();
        entry.rewardAds = game.AddComponent<RewardAds>();

        // The writable data assets.
        entry.ballsManager = ScriptableObject.CreateInstance<BallsManager>();
        entry.ballsManager.name = "BallsManager";
        // The default unlock states are true for index 0 and false for the other five, so only the
        // first ball starts unlocked.
        Set(entry.ballsManager, "defaultData", F("unlockStates", Enumerable.Range(0, BallsCount).Select(i => i == 0).ToList()));
        entry.backgroundsStates = ScriptableObject.CreateInstance<BackgroundsStates>();
        entry.backgroundsStates.name = "BackgroundsStates";
        entry.freeGiftUserDataManager = ScriptableObject.CreateInstance<FreeGiftUserDataManager>();
        entry.freeGiftUserDataManager.name = "FreeGiftUserData";
        entry.statisticsManager = ScriptableObject.CreateInstance<StatisticsManager>();
        entry.statisticsManager.name = "Statistics";

        // Kept in a field so BuildWorld can hand it the game-start actions.
        stageHandler = Obj("Game Stage Events").AddComponent<GameStageChangeHandler>();
    }

    private static void BuildServices()
    {
        var store = Obj("Store").AddComponent<Purchaser>();
        var products = new List<string> { "remove_ads", "practice_mode" };
        // Two fixed ids plus one per ball make eight product ids. The ball suffixes come from
        // IntToFixedString.ToFixedString.
        products.AddRange(Enumerable.Range(0, BallsCount).Select(i => "ball_" + IntToFixedString.ToFixedString(i)));
        Set(store, "productIds", products);
        GameObject purchases = Obj("Purchases");
        // The type is chosen at run time as the only type in Entry's assembly that has no
        // namespace and a name ending in "Purchaser". Single throws if there is none or more than
        // one.
        purchaser = purchases.AddComponent(typeof(Entry).Assembly.GetTypes().Single(t => t.Namespace == null && t.Name.EndsWith("Purchaser")));
        SetByType(entry, purchaser.GetType(), purchaser);

        GameObject musicObject = Obj("Music");
        // The music source loops.
        Audio(musicObject, "Music", true).loop = true;
        music = musicObject.AddComponent<LifeTimeMusic>();
        musicObject.AddComponent<LifeTimeMusicVolumeSetter>();
        musicObject.AddComponent<LifeTimeMusicPitchSetter>();
        var musicVolume = musicObject.AddComponent<MusicVolumeController>();
        Set(musicVolume, "normalVolume", 1f);
        Set(musicVolume, "playingVolume", 0.6f);

        GameObject soundFx = Obj("Sound Fx");
        var soundFxPlayer = soundFx.AddComponent<SoundFxPlayer>();
        GameObject soundFxSource = Obj("Sound Fx Source", soundFx);
        // One AudioSource with playOnAwake off is given to the player as its prototype.
        var soundFxSourcePrototype = soundFxSource.AddComponent<AudioSource>();
        soundFxSourcePrototype.playOnAwake = false;
        Set(soundFxPlayer, "audioSourcePrototype", soundFxSourcePrototype);
        GameObject uiSounds = Obj("UI Sounds");
        // Three controllers of the same type sit on one object, each with its own clip. Each is
        // kept in its own field so they can be told apart.
        coinSound = uiSounds.AddComponent<CommonSoundFxController>();
        Set(coinSound, "audioClip", Clip("Coins"));
        unboxSound = uiSounds.AddComponent<CommonSoundFxController>();
        Set(unboxSound, "audioClip", Clip("Unbox"));
        selectSound = uiSounds.AddComponent<CommonSoundFxController>();
        Set(selectSound, "audioClip", Clip("Select"));

        var basketSound = Obj("Basket Sound").AddComponent<BasketSoundController>();
        Set(basketSound, "basketNormalSound", Clip("Basket"));
        Set(basketSound, "basketOnFireSound", Clip("Basket On Fire"));
        Set(basketSound, "greatShotSound", Clip("Great Shot"));
        Obj("Basket Cheering").AddComponent<BasketCheeringController>();
        GameObject timeUpSound = Obj("Time Up Sound");
        Set(timeUpSound.AddComponent<TimeUpSoundFxController>(), "audioSource", Audio(timeUpSound, "Time Up"));
        timeUpSound.AddComponent<SoundEffectController>();

        // Created inactive. The host reports confetti only when this object is active and its
        // particles are playing.
        GameObject confetti = Obj("Confetti", null, false);
        entry.confetti = confetti.AddComponent<ParticleSystem>();
        confettiTriggerer = Obj("Confetti Triggerer").AddComponent<ConfettiTriggerer>();

        GameObject statistics = Obj("Statistics");
        statistics.AddComponent<StatisticsLogger>();
        statistics.AddComponent<StatisticsDataSaveController>();

        GameObject achievements = Obj("Achievements");
        entry.achievementsManager = achievements.AddComponent<AchievementsManager>();
        // Eight quests, each either a Counter or a Milestone, with its target value.
        Set(entry.achievementsManager, "questDefinitions", new[]
        {
            Quest("Baskets", QuestCriteria.Basket, QuestCriteriaType.Counter, 100),
            Quest("Arcade Star", QuestCriteria.BestScoreArcade, QuestCriteriaType.Milestone, 50),
            Quest("Wind Star", QuestCriteria.BestScoreWind, QuestCriteriaType.Milestone, 30),
            Quest("Combo", QuestCriteria.BestCombo, QuestCriteriaType.Milestone, 5),
            Quest("Clean Shots", QuestCriteria.CleanShot, QuestCriteriaType.Counter, 10),
            Quest("Off The Board", QuestCriteria.OffBoard, QuestCriteriaType.Counter, 10),
            Quest("High Shots", QuestCriteria.HighShot, QuestCriteriaType.Counter, 10),
            Quest("Buzzer Beaters", QuestCriteria.BuzzBeater, QuestCriteriaType.Counter, 5)
        });
        achievements.AddComponent<AchievementReporter>();

        var leaderboards = Obj("Leaderboards").AddComponent<LeaderboardReporter>();
        Set(leaderboards, "arcadeLeaderboardId", Ids("leaderboard_arcade"));
        Set(leaderboards, "timeLeaderboardId", Ids("leaderboard_time"));
        Set(leaderboards, "windLeaderboardId", Ids("leaderboard_wind"));
        Set(leaderboards, "comboLeaderboardId", Ids("leaderboard_combo"));

        GameObject ads = Obj("Ads");
        admob = ads.AddComponent<AdmobInterstitialController>();
        Set(admob, "interstitialUnitId", Ids("interstitial_unit"));
        interstitial = ads.AddComponent<InterstitialAdsController>();

        GameObject gameOver = Obj("Game Over Actions");
        askRating = gameOver.AddComponent<AskRatingController>();
        // Three rating tiers, 10, 30 and 60, each applying the same score to the arcade, time and
        // wind high scores.
        Set(askRating, "highScoreCritera", new[] { 10, 30, 60 }.Select(score => F("arcadeHighScore", score, "timeHighScore", score, "windHighScore", score)));
        var gameOverActions = gameOver.AddComponent<GameOverActionController>();
        // The game-over actions get the rating and interstitial controllers made above, so those
        // must be created first.
        Set(gameOverActions, "askRatingController", askRating);
        Set(gameOverActions, "interstitialAdsController", interstitial);

        Obj("Vibration").AddComponent<VibrationController>();
        pauseOnLostFocus = Obj("Pause On Lost Focus").AddComponent<PauseGameOnLostFocus>();
        Obj("Fps").AddComponent<FpsSetter>();
        Obj("Facebook").AddComponent<FacebookInit>();
        Obj("Firebase").AddComponent<FirebaseAnalyticsInit>();
        Obj("Play Games").AddComponent<InitGoogleGamePlayService>();
    }

    // The Game Center (iOS) ids end in "_ios"; the Android ones are the plain names.
    private static Fields Quest(string name, QuestCriteria criteria, QuestCriteriaType type, float target)
    {
        // Lower-cased, with spaces turned into underscores: "Off The Board" gives
        // "achievement_off_the_board" for Android and "achievement_off_the_board_ios" for iOS.
        string id = "achievement_" + name.ToLowerInvariant().Replace(' ', '_');
        return F("name", name, "id", id + "_ios", "idAndroid", id, "targetValue", target, "criteria", criteria, "criteriaType", type);
    }

    private static Fields Ids(string id)
    {
        // "leaderboard_wind" gives "leaderboard_wind_ios" for iOS, and the plain name for Android
        // and as the default.
        return F("iOS", id + "_ios", "android", id, "defaultValue", id);
    }

    private static void BuildWorld()
    {
        // The ground sits at y -4.5; the host's floor and the ball's start height are both
        // measured from it.
        ground = Obj("Ground", null, new Vector3(0, -4.5f, 0));
        ground.AddComponent<CircleCollider2D>();
        entry.groundTransform = ground.transform;

        // The ball starts inactive: BallStartupController wakes it for a few frames at load.
        ball = Obj("Ball", null, new Vector3(0, ground.transform.position.y + BallRadius, 0), false);
        ball.tag = "Player";
        entry.ballGameObject = ball;
        var body = ball.AddComponent<Rigidbody2D>();
        // A gravity scale of 2 doubles the gravity acting on the ball.
        body.gravityScale = 2;
        var collider = ball.AddComponent<CircleCollider2D>();
        collider.radius = BallRadius;
        var spriteRenderer = ball.AddComponent<SpriteRenderer>();
        // Starts with the first sprite, the ball that is unlocked by default.
        spriteRenderer.sprite = ballSprites[0];
        var spriteChanger = ball.AddComponent<FixedSizeSpriteChanger>();
        Set(spriteChanger, "circleCollider2D", collider);
        GameObject normalTrail = Obj("Normal Trail", ball);
        normalTrail.AddComponent<ParticleSystem>();
        // The fire trail starts inactive while the normal trail is active. The host reads the fire
        // trail's own flag to print which trail shows.
        GameObject fireTrail = Obj("Fire Trail", ball, false);
        fireTrail.AddComponent<ParticleSystem>();
        var flapper = ball.AddComponent<BallFlapper>();
        Set(flapper, "leftVelocity", new Vector2(-1.5f, 9f));
        Set(flapper, "winds", new[]
        {
            F("name", "Breeze", "leftWindMin", new Vector2(0.3f, -0.5f), "leftWindMax", new Vector2(1f, 0.5f), "weight", 2f),
            F("name", "Gust", "leftWindMin", new Vector2(1.5f, -1f), "leftWindMax", new Vector2(2.5f, 1f), "weight", 1f)
        });
        Set(flapper, "normalTrail", normalTrail.GetComponent<ParticleSystem>());
        Set(flapper, "flapSoundFx", Clip("Flap"));
        var spawner = ball.AddComponent<BallSpawner>();
        ball.AddComponent<BallIdleDetector>();
        ball.AddComponent<BallHeightLimiter>().maxY = 8;
        ball.AddComponent<BallHorizonCorrector>();
        var trailSwitcher = ball.AddComponent<BallTrailSwitcher>();
        Set(trailSwitcher, "normalTrail", normalTrail);
        Set(trailSwitcher, "onFireTrail", fireTrail);
        Set(trailSwitcher, "ballSpriteRenderer", spriteRenderer);
        var bounceSound = ball.AddComponent<BallBounceSoundFx>();
        Set(bounceSound, "bounceSound", Clip("Bounce"));
        Set(bounceSound, "maxRelativeVelocitySqrMagnitude", 100f);
        Set(ball.AddComponent<BallViewLoader>(), "fixedSizeSpriteChanger", spriteChanger);
        ballHide = ball.AddComponent<BallHide>();

        // The shadow is a separate root object at the ground's position, not a child of the ball,
        // so the host has to find it by name.
        GameObject ballShadow = Obj("Ball Shadow", null, ground.transform.position);
        Set(ballShadow.AddComponent<BallShadowController>(), "ballTransform", ball.transform);
        var startup = Obj("Ball Startup").AddComponent<BallStartupController>();
        Set(startup, "ballObject", ball);
        Set(startup, "ballRigidbody", body);

        // A game's start shows the ball and warms the music up; the screens' listeners (SceneUi) hide it at the end.
        Set(stageHandler, "onGameStarted", Dispatcher(spawner.ResetKinematicState, spawner.Spawn, () => music.StartWarmUpVolume(0)));

        BuildHoops();
        BuildBackgrounds();

        GameObject fan = Obj("Fan", null, new Vector3(0, 4, 0));
        var fanEffect = fan.AddComponent<FanEffectController>();
        Set(fanEffect, "windChangeSoundFx", Audio(fan, "Wind Change"));
        fan.AddComponent<SoundEffectController>();
        Set(fanEffect, "fanAnimator", fan.AddComponent<Animator>());
        Set(fanEffect, "fanRotator", Obj("Fan Blades", fan).AddComponent<Rotator>());
        Set(fanEffect, "fanSpeedFactor", 60f);
    }

    private static void BuildHoops()
    {
        GameObject spawnerObject = Obj("Hoops");
        var hoopsSpawner = spawnerObject.AddComponent<HoopsSpawner>();
        entry.hoopsSpawner = hoopsSpawner;

        // The prototype that each hoop is cloned from; its listeners point at its own parts.
        GameObject hoop = Obj("Hoop", spawnerObject, false);
        // The host looks parts up by these exact names ("Coin", "Net", "Hoop Shadow" and the bar
        // names), searching below the hoop, so renaming any of them here breaks its commands.
        GameObject view = Obj("View", hoop);
        var board = Obj("Board", view, new Vector3(0.6f, 0.8f, 0)).AddComponent<Rigidbody2D>();
        var rim = Obj("Rim", view).AddComponent<Rigidbody2D>();
        // Zero gravity keeps the board and rim where they are placed.
        board.gravityScale = 0;
        rim.gravityScale = 0;
        var net = Obj("Net", view, new Vector3(0, -0.3f, 0)).AddComponent<SpriteRenderer>();
        var netFire = Obj("Net Fire", view).AddComponent<ParticleSystem>();
        // The coin starts inactive, so the coin command reports no coin until something shows it.
        GameObject coin = Obj("Coin", view, false);
        coin.AddComponent<CircleCollider2D>();
        var coinController = coin.AddComponent<CoinController>();
        Set(coinController, "amount", 1);
        Set(coinController, "popParticles", Obj("Coin Pop", coin, false).AddComponent<ParticleSystem>());
        Set(coinController, "popSoundFx", F("audioClip", Clip("Coin"), "volume", 1f));
        GameObject shadow = Obj("Hoop Shadow", hoop);

        var hideAndSpawn = hoop.AddComponent<HoopHideAndSpawn>();
        Set(hideAndSpawn, "viewTransform", view.transform);
        // The view hides 1.5 units along x from where it shows, at (0, 0, 0).
        Set(hideAndSpawn, "hidePosition", new Vector3(1.5f, 0, 0));
        Set(hideAndSpawn, "showPosition", new Vector3(0, 0, 0));
        Set(hideAndSpawn, "coinObject", coin);
        Set(hideAndSpawn, "rigidbodies", new List<Rigidbody2D> { board, rim });
        var scoreDetector = hoop.AddComponent<ScoreDetector>();
        // On a score, Spawn runs before Hide.
        Set(scoreDetector, "onScore", Dispatcher(hideAndSpawn.Spawn, hideAndSpawn.Hide));
        var coinSpawner = hoop.AddComponent<CoinSpawner>();
        Set(coinSpawner, "maxPosition", new Vector2(-1.2f, 1.5f));
        Set(coinSpawner, "coinObject", coin);
        var netBurn = hoop.AddComponent<NetBurn>();
        Set(netBurn, "scoreDetector", scoreDetector);
        Set(netBurn, "spriteRenderers", new List<SpriteRenderer> { net });
        // The net fire's Play is wrapped as an event for NetBurn.
        Set(netBurn, "particlesDelegate", Event(netFire.Play));
        Set(hoop.AddComponent<HoopShadowController>(), "shadowTransform", shadow.transform);

        // The bars that the ball's fall through the hoop crosses, from the top.
        Bar("High Shot Bar", view, 3.5f, scoreDetector, 2);
        Bar("Board Bar", view, 0.8f, scoreDetector, 3);
        Bar("Rim Bar", view, 0.1f, scoreDetector, 4);
        Bar("Upper Bar", view, 0, scoreDetector, 0);
        Bar("Lower Bar", view, -0.5f, scoreDetector, 1);

        Set(hoopsSpawner, "hoopProtoype", hoop);
        // New hoops get a y between -1 and 2.5.
        Set(hoopsSpawner, "minY", -1f);
        Set(hoopsSpawner, "maxY", 2.5f);
        Set(hoopsSpawner, "spawnAtAwake", true);
    }

    private static void Bar(string name, GameObject view, float y, ScoreDetector scoreDetector, int barType)
    {
        // Each bar is a child of the view at (0, y) with its own collider. Its ScoreDetectorBar
        // points at the hoop's single detector.
        GameObject bar = Obj(name, view, new Vector3(0, y, 0));
        bar.AddComponent<CircleCollider2D>();
        var detectorBar = bar.AddComponent<ScoreDetectorBar>();
        Set(detectorBar, "scoreDetector", scoreDetector);
        Set(detectorBar, "barType", barType);
    }

    private static void BuildBackgrounds()
    {
        GameObject backgrounds = Obj("Backgrounds");
        var manager = backgrounds.AddComponent<BackgroundsManager>();
        entry.backgroundManager = manager;
        var infos = new List<Fields>();
        // Only the first background (i == 0) starts active.
        for (int i = 0; i < BackgroundsCount; i++)
        {
            GameObject background = Obj(backgroundSprites[i].name, backgrounds, i == 0);
            background.AddComponent<SpriteRenderer>().sprite = backgroundSprites[i];
            var controller = background.AddComponent<DumbBackgroundController>();
            var cheer = background.AddComponent<AudioSource>();
            cheer.playOnAwake = false;
            Set(controller, "cheerAudioSource", cheer);
            background.AddComponent<SoundEffectController>();
            Set(controller, "cheerAudioClips", new[] { Clip("Cheer 1"), Clip("Cheer 2") });
            Set(controller, "audienceAnimators", new[] { Obj("Audience", background).AddComponent<Animator>() });
            // With i * 2, the required ball counts are 0, 2 and 4, so the first background needs
            // no balls.
            infos.Add(F("name", backgroundSprites[i].name, "controller", controller, "requiredBalls", i * 2));
        }
        Set(manager, "backgroundsInfo", infos);

        // GetChild(0) is the first background made in the loop above, the only one active at
        // start.
        var carMover = backgrounds.transform.GetChild(0).gameObject.AddComponent<CarMover>();
        GameObject firstBackground = carMover.gameObject;
        Set(carMover, "minDuration", 4f);
        Set(carMover, "maxDuration", 8f);
        // Two cars, both starting at (-4, -3.8) on the first background and moving along x from -4
        // to 4.
        Set(carMover, "cars", new[] { "Car 1", "Car 2" }.Select(name => F("name", name, "transform", Obj(name, firstBackground, new Vector3(-4, -3.8f, 0)).transform, "startX", -4f, "endX", 4f)));
        // Each finished move starts the next one, so the cars keep moving for as long as the mover
        // runs.
        Set(carMover, "onFinishMoving", Event(carMover.Move));
        // Added after the CarMover because CarStarter reads it, and Unity runs OnEnable as soon as
        // a component is added to an active object.
        firstBackground.AddComponent<CarStarter>();
    }

    // Starts the cars each time the first background shows: at start-up and when it is selected after another one.
    private sealed class CarStarter : MonoBehaviour
    {
        /// <summary>
        /// GetComponent finds the CarMover on the same background object, so the two must stay
        /// together.
        /// </summary>
        public void OnEnable() { GetComponent<CarMover>().Move(); }
    }
}
