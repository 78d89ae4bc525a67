// The scene's UI built in code: every screen with the components its scripts need and a named button for each player action.
using System.Collections.Generic;
using System.Linq;
using FH.Core.Gameplay.HelperComponent;
using FMod;
using UnityEngine;
using UnityEngine.UI;
using WellaZo;

public static partial class Scene
{
    /// <summary>
    /// Screens shared between the builders: each is assigned in BuildUi or in a builder and read by
    /// later ones, so the order of calls in BuildUi matters.
    /// </summary>
    private static UIAnimatedActivation home;
    private static UIAnimatedActivation tutorial;
    private static UIAnimatedActivation play;
    private static UIAnimatedActivation pause;
    private static UIAnimatedActivation gameOver;
    private static UIAnimatedActivation balls;
    private static UIAnimatedActivation backgrounds;
    private static UIAnimatedActivation statistics;
    private static UIAnimatedActivation testPanel;
    private static UIAnimatedActivation removeAds;
    /// <summary>
    /// These four are plain UI objects rather than Pages, so they are shown and hidden with
    /// SetActive instead of a fade.
    /// </summary>
    private static GameObject secondChance;
    private static GameObject coins;
    private static GameObject spin;
    private static GameObject waiting;
    /// <summary>
    /// Assigned only in BuildCoinsAndSpin, which runs after BuildHome, so BuildHome reaches it
    /// through a closure that reads the field when clicked.
    /// </summary>
    private static SpinBallController spinController;
    /// <summary>
    /// Assigned in BuildHome and handed to the coins screen in BuildCoinsAndSpin, which therefore
    /// has to run later.
    /// </summary>
    private static TotalCoinsDisplayer totalCoinsDisplayer;

    private static void BuildUi()
    {
        // Runs first because BuildGameOver binds its Share button to
        // screenshotSharer.ShareScreenshot, and that binding needs the sharer object to exist
        // already.
        BuildSharing();

        // The canvas has no parent. The screens become its children in creation order, and later
        // UI siblings draw over earlier ones, so the dimmer lies under every screen and the
        // waiting screen lies over all of them.
        canvas = Ui("Canvas", null);
        // Only the dimmer and the home screen start active; every other Page uses its default of
        // inactive.
        var dimmer = Page("Dimmer", canvas, true);
        home = Page("Home Screen", canvas, true);
        tutorial = Page("Tutorial Screen", canvas);
        play = Page("Play Screen", canvas);
        pause = Page("Pause Popup", canvas);
        gameOver = Page("Game Over Screen", canvas);
        secondChance = Ui("Second Chance Screen", canvas, false);
        balls = Page("Balls Screen", canvas);
        backgrounds = Page("Backgrounds Screen", canvas);
        statistics = Page("Statistics Screen", canvas);
        testPanel = Page("Test Panel", canvas);
        spin = Ui("Spin Screen", canvas, false);
        coins = Ui("Coins Screen", canvas, false);
        removeAds = Page("Remove Ads Screen", canvas);
        waiting = Ui("Waiting Screen", canvas, false);

        // The builders fill the screens made above. BuildHome comes before BuildCoinsAndSpin,
        // which reads totalCoinsDisplayer, and BuildCoinsAndSpin comes before the purchaser setup
        // below, which reads spinController.
        BuildHome();
        BuildTutorial();
        BuildPlay();
        BuildGameOver();
        BuildCoinsAndSpin();
        BuildBalls();
        BuildBackgroundsScreen();
        BuildMenus();

        // The scene's listeners between the services and the screens.
        Set(entry.backgroundManager.gameObject.AddComponent<BackgroundDimController>(), "dimmer", dimmer);
        // Each service field gets a new event or dispatcher whose listeners are the screen changes
        // listed; here losing focus fades in the pause popup.
        Set(pauseOnLostFocus, "showPausePopupDelegate", Event(Show(pause)));
        Set(interstitial, "showAdDelegate", Event(admob.TryShowAds));
        Set(stageHandler, "onGameResumed", Dispatcher(Hide(pause)));
        // At game over the ball is hidden, the play screen fades out and the game over screen
        // fades in, in that listener order.
        Set(stageHandler, "onGameOver", Dispatcher(ballHide.Hide, Hide(play), Show(gameOver)));
        // Quitting hides the ball, closes both the pause popup and the play screen, and returns to
        // home.
        Set(stageHandler, "onQuitGame", Dispatcher(ballHide.Hide, Hide(pause), Hide(play), Show(home)));
        Set(purchaser, "waitingScreen", waiting);
        Set(purchaser, "removeAdsScreen", removeAds);
        // By this point BuildCoinsAndSpin has assigned spinController, so the purchaser receives
        // the built controller.
        Set(purchaser, "spinBallController", spinController);
    }

    private static void ScreenName(GameObject screen, string name)
    {
        // Each named screen gets an AnalyticsScreenSetter that carries its name.
        Set(screen.AddComponent<AnalyticsScreenSetter>(), "screenName", name);
    }

    private static void BuildHome()
    {
        GameObject screen = home.gameObject;
        ScreenName(screen, "Home");
        // The mode controller on the home screen receives its text, play button, lock objects and
        // notices; the Mode button's click calls SwitchMode directly.
        var modes = screen.AddComponent<GameModeButtonController>();
        var mode = Btn("Mode", screen, modes.SwitchMode);
        Set(modes, "displayText", Label("ModeText", mode.gameObject));
        Set(modes, "playButton", Btn("Play", screen, Hide(home), Show(tutorial)).gameObject);
        // Both lock objects start inactive, and their prompt texts are children of them.
        GameObject windLock = Ui("WindLock", screen, false);
        Set(modes, "windModeLockObject", windLock);
        Set(modes, "windModeLockPromptText", Label("WindLockText", windLock));
        GameObject practiceLock = Ui("PracticeLock", screen, false);
        Set(modes, "practiceModeLockObject", practiceLock);
        // The buy button is created with no listener because its controller lives on the button's
        // own object and exists only after the button does; Buy is added once it does.
        var buyPractice = Btn("BuyPractice", practiceLock);
        var buyPracticeController = buyPractice.gameObject.AddComponent<BuyPracticeModeButtonController>();
        buyPractice.onClick.AddListener(buyPracticeController.Buy);
        Set(buyPracticeController, "button", buyPractice);
        Set(buyPracticeController, "costText", Label("PracticePrice", buyPractice.gameObject));
        Set(modes, "windModeUnlockedNotification", Label("WindModeUnlocked", screen, "WIND MODE UNLOCKED!", false).gameObject);
        var best = Label("BestScore", screen);
        Set(best.gameObject.AddComponent<HighScoreDisplayer>(), "text", best);
        Set(modes, "highScoreObject", best.gameObject);
        var total = Label("TotalCoins", screen);
        totalCoinsDisplayer = total.gameObject.AddComponent<TotalCoinsDisplayer>();
        Set(totalCoinsDisplayer, "text", total);

        GameObject gift = Ui("FreeGift", screen);
        var giftBar = gift.AddComponent<FreeGiftBarController>();
        Set(giftBar, "availableObject", Label("GiftReady", gift, "FREE GIFT!").gameObject);
        var countdown = Label("GiftCountdown", gift);
        Set(giftBar, "unavailableObject", countdown.gameObject);
        Set(giftBar, "countDownText", countdown);
        Set(giftBar, "getButton", Btn("GetGift", gift, giftBar.GetGift));
        Set(giftBar, "askForLocalNotificationPopup", Ui("NotificationPopup", gift, false));
        // Four gift tiers, one per interval: tier i gets minValue 20 + 10i and maxValue 50 + 10i,
        // so 0 minutes gives 20 to 50, 30 gives 30 to 60, 60 gives 40 to 70 and 120 gives 50 to
        // 80. For a List field, Convert's list branch builds one element from each F(...).
        Set(giftBar, "giftsInfo", new[] { 0, 30, 60, 120 }.Select((minutes, i) => F("intervalInMinutes", minutes, "minValue", 20 + 10 * i, "maxValue", 50 + 10 * i)));

        var freeCoins = screen.AddComponent<FreeCoinsController>();
        GameObject freeCoinsBar = Ui("FreeCoinsBar", screen);
        Set(freeCoins, "freeCoinsBar", freeCoinsBar);
        // The button itself is not kept; only its click to ShowAds matters.
        Btn("FreeCoins", freeCoinsBar, freeCoins.ShowAds);

        GameObject rewardBar = Ui("RewardBar", screen);
        Set(screen.AddComponent<RewardController>(), "rewardsRoot", rewardBar);
        var newBallBar = rewardBar.AddComponent<NewBallBarController>();
        Set(newBallBar, "enoughCoinsObjects", Label("SpinReady", rewardBar, "SPIN FOR A NEW BALL!").gameObject);
        var toGo = Label("CoinsToGo", rewardBar);
        Set(newBallBar, "notEnoughCoinsObjects", toGo.gameObject);
        Set(newBallBar, "notEnoughCoinsText", toGo);
        // A lambda rather than a method group, because spinController is still null at this point;
        // the field is read only when the button is clicked.
        Set(newBallBar, "getButton", Btn("Spin", rewardBar, Hide(home), () => spinController.ShowSpinningScreen()));

        var sound = Btn("Sound", screen);
        // Sound, music and vibration follow one pattern: a button, a switch component on the same
        // object, the switch method added as its click listener, and on/off labels as its
        // children.
        var soundSwitch = sound.gameObject.AddComponent<EVROLIN.SoundButtonController>();
        sound.onClick.AddListener(soundSwitch.SwitchSound);
        Set(soundSwitch, "soundOnObject", Label("SoundOn", sound.gameObject, "SOUND ON").gameObject);
        Set(soundSwitch, "soundOffObject", Label("SoundOff", sound.gameObject, "SOUND OFF").gameObject);
        var musicButton = Btn("Music", screen);
        var musicSwitch = musicButton.gameObject.AddComponent<MusicButtonController>();
        musicButton.onClick.AddListener(musicSwitch.SwitchMusic);
        Set(musicSwitch, "musicOnObject", Label("MusicOn", musicButton.gameObject, "MUSIC ON").gameObject);
        Set(musicSwitch, "musicOffObject", Label("MusicOff", musicButton.gameObject, "MUSIC OFF").gameObject);
        var vibration = Btn("Vibration", screen);
        var vibrationSwitch = vibration.gameObject.AddComponent<VibrationSettingButtonController>();
        vibration.onClick.AddListener(vibrationSwitch.SwitchVibrationSetting);
        Set(vibrationSwitch, "onObject", Label("VibrationOn", vibration.gameObject, "VIBRATION ON").gameObject);
        Set(vibrationSwitch, "offObject", Label("VibrationOff", vibration.gameObject, "VIBRATION OFF").gameObject);

        // These purchaser methods are bound by name through Call.
        Btn("RemoveAds", screen, Call(purchaser, "BuyRemoveAds")).gameObject.AddComponent<RemoveAdsButtonController>();
        Btn("Restore", screen, Call(purchaser, "RestoreIAP"));
        Btn("Statistics", screen, Hide(home), Show(statistics));
        var ballsButton = Btn("Balls", screen, Hide(home), Show(balls));
        var newBall = ballsButton.gameObject.AddComponent<NewBallNotificationController>();
        Set(newBall, "notificationObject", Label("NewBallNotice", ballsButton.gameObject, "NEW!").gameObject);
        // Added after the screen-change listeners, so the notice is dismissed after home is hidden
        // and the balls screen is shown.
        ballsButton.onClick.AddListener(newBall.DismissNotification);
        var backgroundsButton = Btn("Backgrounds", screen, Hide(home), Show(backgrounds));
        var newBackground = backgroundsButton.gameObject.AddComponent<NewBackgroundNotificationController>();
        Set(newBackground, "notificationObject", Label("NewBackgroundNotice", backgroundsButton.gameObject, "NEW!").gameObject);
        backgroundsButton.onClick.AddListener(newBackground.DismissNotification);
        Btn("Test", screen, Hide(home), Show(testPanel));
    }

    private static void BuildTutorial()
    {
        GameObject screen = tutorial.gameObject;
        // The tutorial controller is given the view and four hidden prompts; each prompt carries
        // its own buttons as children.
        var controller = screen.AddComponent<TutorialController>();
        GameObject view = Ui("TutorialView", screen, false);
        var arcade = Label("ArcadeTutorial", view, "TAP TO BOUNCE THE BALL INTO THE HOOP", false);
        Btn("Dismiss", arcade.gameObject, controller.Dismiss);
        var wind = Label("WindTutorial", view, "THE WIND PUSHES THE BALL", false);
        Btn("Dismiss", wind.gameObject, controller.Dismiss);
        var practice = Label("PracticeTutorial", view, "PRACTICE: NO CLOCK, NO SCORE", false);
        Btn("PracticeClose", practice.gameObject, controller.ClosePracticeModeTutorial);
        var askWind = Label("PracticeAskWind", view, "PRACTICE WITH WIND?", false);
        // The lambdas fix the wind argument: true for PracticeWind, false for PracticeNoWind.
        Btn("PracticeWind", askWind.gameObject, () => controller.StartPracticeMode(true));
        Btn("PracticeNoWind", askWind.gameObject, () => controller.StartPracticeMode(false));
        Set(controller, "viewObject", view);
        Set(controller, "arcadeAndTimeTutorial", arcade.gameObject);
        Set(controller, "windModeTutorial", wind.gameObject);
        Set(controller, "practiceModeTutorial", practice.gameObject);
        Set(controller, "practiceModeAskForWind", askWind.gameObject);
        Set(controller, "playScreen", play);
        // When the tutorial screen finishes fading out, the view is switched off so it starts
        // hidden on the next visit.
        Set(tutorial, "onFinishInactive", Dispatcher(Off(view)));
    }

    private static void BuildPlay()
    {
        GameObject screen = play.gameObject;
        ScreenName(screen, "Play");
        var score = Label("Score", screen);
        Set(score.gameObject.AddComponent<ScoreDisplayer>(), "text", score);
        // The practice-mode hider is given the same score object that the ScoreDisplayer writes
        // to.
        Set(screen.AddComponent<HideScoreInPracticeMode>(), "gameScoreObject", score.gameObject);
        // This Test button shows the test panel without hiding play; TestBack in BuildMenus relies
        // on play still being active.
        Btn("Test", screen, Show(testPanel));

        // ClockModeResolver gets one clock per mode: a text clock for time mode, a bar for arcade,
        // and a fixed label for practice.
        var clocks = screen.AddComponent<ClockModeResolver>();
        var timeClock = Label("TimeClock", screen);
        var timeClockDisplayer = timeClock.gameObject.AddComponent<ClockTimeModeDisplayer>();
        Set(timeClockDisplayer, "displayText", timeClock);
        Set(timeClockDisplayer, "animator", timeClock.gameObject.AddComponent<Animator>());
        Set(timeClockDisplayer, "calmColor", Color.white);
        // Each clock gets its own hurry sound object from HurrySound.
        Set(timeClockDisplayer, "hurrySoundFx", HurrySound(timeClock.gameObject));
        var arcadeClock = Picture("ArcadeClock", screen);
        var clockBar = arcadeClock.gameObject.AddComponent<ClockBarDisplayer>();
        // The bar's single Image serves as both the fill image and the coloured image.
        Set(clockBar, "fillImage", arcadeClock);
        Set(clockBar, "coloredImage", arcadeClock);
        Set(clockBar, "animator", arcadeClock.gameObject.AddComponent<Animator>());
        Set(clockBar, "calmColor", Color.white);
        Set(clockBar, "hurrySoundFx", HurrySound(arcadeClock.gameObject));
        Set(clocks, "timeModeClock", timeClock.gameObject);
        Set(clocks, "arcadeModeClock", arcadeClock.gameObject);
        Set(clocks, "practiceModeClock", Label("PracticeClock", screen, "NO CLOCK").gameObject);

        var gameCoins = Label("GameCoins", screen);
        Set(gameCoins.gameObject.AddComponent<CurrentGameCoinsDisplayer>(), "text", gameCoins);

        GameObject banner = Ui("TrickShotBanner", screen);
        var trickShots = banner.AddComponent<TrickShotDisplayer>();
        var trickShotText = Label("TrickShotText", banner);
        // Both banner texts get an Animator, but only the texts themselves are handed to the
        // displayer.
        trickShotText.gameObject.AddComponent<Animator>();
        var comboText = Label("ComboText", banner);
        comboText.gameObject.AddComponent<Animator>();
        Set(trickShots, "trickShotText", trickShotText);
        Set(trickShots, "comboText", comboText);
        // Banner positions run from -600 on the left through 0 to 600 on the right, with a moving
        // duration of 0.2.
        Set(trickShots, "leftX", -600f);
        Set(trickShots, "rightX", 600f);
        Set(trickShots, "centerX", 0f);
        Set(trickShots, "movingDuration", 0.2f);

        GameObject timeBonus = Ui("TimeBonus", screen);
        Set(timeBonus.AddComponent<TimeModeBonusController>(), "bonusText", Label("TimeBonusText", timeBonus));
        GameObject timeUp = Ui("TimeUp", screen);
        Set(timeUp.AddComponent<TimeUpScreenController>(), "viewObject", Label("TimeUpText", timeUp, "TIME UP!", false).gameObject);
        GameObject fanIcon = Ui("FanIcon", screen);
        Set(fanIcon.AddComponent<FanIconController>(), "fanObject", Label("WindIcon", fanIcon, "WIND").gameObject);

        GameObject marker = Ui("BallMarker", screen);
        var indicator = marker.AddComponent<BallXIndicator>();
        // The marker view starts inactive; it, its mini ball and its height fill are all handed to
        // the indicator.
        GameObject markerView = Ui("BallMarkerView", marker, false);
        var miniBall = Picture("MiniBall", markerView);
        Set(indicator, "indicator", markerView);
        Set(indicator, "miniBallObject", miniBall.gameObject);
        Set(indicator, "miniBallImage", miniBall);
        Set(indicator, "heightFillImage", Picture("HeightFill", markerView));
        // The height colours are yellow (1, 1, 0) for the minimum and red (1, 0, 0) for the
        // maximum, with a minimum ball height of 5.
        Set(indicator, "ballMinHeight", 5f);
        Set(indicator, "minHeightColor", new Color(1, 1, 0, 1));
        Set(indicator, "maxHeightColor", new Color(1, 0, 0, 1));

        GameObject wing = Ui("SecondChanceWing", screen);
        Set(wing.AddComponent<SecondChanceWingController>(), "wingObject", Label("Wing", wing, "SECOND CHANCE!", false).gameObject);

        // The pause popup's content is built here. Resume and Quit call the game stages directly,
        // and the stage handler's onGameResumed and onQuitGame dispatchers set in BuildUi close
        // the popup.
        GameObject popup = pause.gameObject;
        Label("PauseTitle", popup, "PAUSED");
        Btn("Resume", popup, entry.gameStages.UnpauseGame);
        Btn("Quit", popup, entry.gameStages.QuitGame);
    }

    private static GameObject HurrySound(GameObject clock)
    {
        // The sound object starts inactive and its AudioSource plays on awake, so the clip starts
        // when the object is first activated.
        GameObject hurry = Obj("Hurry Sound", clock, false);
        Audio(hurry, "Hurry", true);
        hurry.AddComponent<EVROLIN.SoundEffectController>();
        return hurry;
    }

    private static void BuildGameOver()
    {
        GameObject screen = gameOver.gameObject;
        ScreenName(screen, "GameOver");

        // The panel shows once the screen has faded in, so that a special screen opened at game over comes first.
        GameObject panel = Ui("GameOverPanel", screen, false);
        // The record controller sits on the panel and is wired further down, once the special
        // screen it refers to exists.
        var record = panel.AddComponent<GameOverNewRecordController>();
        var score = Label("GameOverScore", panel);
        var scoreDisplayer = score.gameObject.AddComponent<ScoreDisplayer>();
        Set(scoreDisplayer, "text", score);
        var newRecord = Label("NewRecord", panel, "NEW RECORD");
        var best = Label("GameOverBest", panel);
        Set(best.gameObject.AddComponent<HighScoreDisplayer>(), "text", best);
        GameObject cine = Ui("BallCine", panel, false);
        var cineImage = Picture("CineBall", cine);
        // Bound to the sharer that BuildSharing created.
        var share = Btn("Share", panel, screenshotSharer.ShareScreenshot);
        Set(share.gameObject.AddComponent<ShareButtonAvailabilityController>(), "shareButton", share);
        share.gameObject.AddComponent<ShareButtonAnimationController>();
        var homeButton = Btn("Home", panel, Hide(gameOver), Show(home));
        // The wind notice's controller sits on the canvas, while its label is a child of the Home
        // button.
        Set(canvas.AddComponent<GoHomeButtonWindModeNotificationController>(), "notificationObject", Label("HomeWindNotice", homeButton.gameObject, "WIND MODE UNLOCKED!").gameObject);

        GameObject special = Ui("SpecialGameOver", screen, false);
        Label("SpecialTitle", special, "NEW BEST SCORE!");
        // The special screen's buttons call askRating. RateYes only closes the special screen,
        // while RateLater also brings the panel back.
        var continueButton = Btn("Continue", special, askRating.OnClickContinue);
        GameObject askPopup = Ui("AskPopup", special, false);
        Label("AskText", askPopup, "ENJOYING THE GAME? RATE IT!");
        var offer = Label("FreeCoinsOffer", askPopup);
        Btn("RateYes", askPopup, askRating.OnClickYesToRate, Off(special));
        Btn("RateLater", askPopup, Off(special), On(panel));

        Set(record, "newRecordText", newRecord.gameObject);
        Set(record, "shareScoreButton", share.gameObject);
        Set(record, "specialGameOverScreen", special);
        Set(record, "bestScoreObject", best.gameObject);
        Set(record, "scoreDisplayer", scoreDisplayer);
        Set(record, "cineObject", cine);
        Set(record, "ballCineImage", cineImage);
        Set(askRating, "askPopup", askPopup);
        Set(askRating, "freeCoinsValueText", offer);
        Set(askRating, "continueButton", continueButton);
        Set(askRating, "specialGameOverScreen", special);
        Set(askRating, "gameOverScreen", panel);
        // When the screen starts fading in, the special screen, rating popup and panel are all
        // switched off. The panel returns once the fade-in finishes, and the panel and ball cine
        // are switched off after the screen has faded out.
        Set(gameOver, "onStartActive", Dispatcher(Off(special), Off(askPopup), Off(panel)));
        Set(gameOver, "onFinishActive", Dispatcher(On(panel)));
        Set(gameOver, "onFinishInactive", Dispatcher(Off(panel), Off(cine)));

        var chance = secondChance.AddComponent<SecondChanceScreenController>();
        // The entry object keeps this controller; the screen itself is a plain object that starts
        // inactive.
        entry.secondChanceScreenController = chance;
        Label("SecondChanceText", secondChance, "SECOND CHANCE? WATCH AN AD");
        Btn("SecondChanceYes", secondChance, chance.OnClickYes);
        Btn("SecondChanceNo", secondChance, chance.OnClickNo);
    }

    private static void BuildCoinsAndSpin()
    {
        var getCoins = coins.AddComponent<GetCoinsScreenController>();
        // Like the second chance controller, this one is kept on the entry object.
        entry.getCoinsScreenController = getCoins;
        Set(getCoins, "valueText", Label("CoinsValue", coins));
        Btn("Take", coins, getCoins.TakeTheCoins);
        Set(getCoins, "doubleButton", Btn("Double", coins, getCoins.DoubleValue).gameObject);
        Set(getCoins, "totalCoinsDisplayer", totalCoinsDisplayer);
        // The coin particles live on a child object of the coins screen.
        Set(getCoins, "getCoinParticleSystem", Obj("Coin Particles", coins).AddComponent<ParticleSystem>());
        Set(getCoins, "soundFxDelegate", Event(coinSound.Play));

        // Assigned here, so the home Spin button's closure and the purchaser setup at the end of
        // BuildUi both find this controller.
        spinController = spin.AddComponent<SpinBallController>();
        ScreenName(spin, "Spin");
        Set(spinController, "spinCostText", Label("SpinCost", spin));
        Set(spinController, "spinButton", Btn("SpinNow", spin, spinController.OnClickSpin));
        // Back turns off the spin object, hides the balls screen and shows home. startGameDelegate
        // below does the same steps but goes to the tutorial instead of home.
        Set(spinController, "backButton", Btn("SpinBack", spin, Off(spin), Hide(balls), Show(home)));
        Set(spinController, "playButton", Btn("SpinPlay", spin, spinController.OnClickPlay).gameObject);
        var box = Picture("BallBox", spin);
        Set(spinController, "ballBoxObject", box.gameObject);
        Set(spinController, "unboxingAnimator", box.gameObject.AddComponent<Animator>());
        GameObject unboxed = Ui("UnboxedBall", spin, false);
        Set(spinController, "unboxedBallBoxObject", unboxed);
        Set(spinController, "ballImage", Picture("SpinBall", unboxed));
        Set(spinController, "ballNameText", Label("SpinBallName", unboxed));
        Set(spinController, "startGameDelegate", Event(Off(spin), Hide(balls), Show(tutorial)));
        Set(spinController, "soundFxDelegate", Event(unboxSound.Play));
    }

    private static void BuildBalls()
    {
        GameObject screen = balls.gameObject;
        ScreenName(screen, "Balls");
        var unlocked = Label("BallsUnlocked", screen);
        var name = Label("BallName", screen);
        GameObject scroller = Ui("BallScroller", screen);
        var controller = scroller.AddComponent<BallScrollerController>();
        Set(scroller.AddComponent<SnapScroller>(), "snapScrollerController", controller);
        var items = new List<GameObject>();
        // One item per ball sprite, named after the sprite. Its picture bounces and spins, a
        // locker greys it out, and a shadow picture is added after the lock.
        foreach (Sprite sprite in ballSprites)
        {
            GameObject item = Ui(sprite.name + " Item", scroller);
            var image = Picture(sprite.name, item, sprite);
            var bouncing = image.gameObject.AddComponent<BallUIBouncing>();
            // Bounce settings use gravity 800 and an initial upward speed of 400; the rotator
            // turns at -90 around the z axis.
            Set(bouncing, "gravityMagnitude", 800f);
            Set(bouncing, "initialYSpeed", 400f);
            var rotator = image.gameObject.AddComponent<Rotator>();
            rotator.AngularSpeed = new Vector3(0, 0, -90);
            var locker = Locker(item, image);
            var view = item.AddComponent<BallItemView>();
            Set(view, "itemLocker", locker);
            Set(view, "rotator", rotator);
            Set(view, "ballUIBouncing", bouncing);
            Set(view, "ballShadow", Picture("Shadow", item).gameObject);
            items.Add(item);
        }
        // The controller receives the item objects in the same order as ballSprites.
        Set(controller, "balls", items);
        Set(controller, "ballsUnlockStatusText", unlocked);
        Set(controller, "ballNameText", name);
        var unlock = Btn("BallUnlock", screen, controller.UnlockViewingBall);
        Set(controller, "unlockButton", unlock.gameObject);
        Set(controller, "unlockCostText", Label("BallPrice", unlock.gameObject));
        // Select runs SelectViewingBall first and then the confetti.
        Set(controller, "selectButton", Btn("BallSelect", screen, controller.SelectViewingBall, confettiTriggerer.Trigger).gameObject);
        Set(controller, "playButton", Btn("BallPlay", screen, Hide(balls), Show(tutorial)).gameObject);
        Set(controller, "selectItemSoundFxDelegate", Event(selectSound.Play));
        Btn("BallsBack", screen, Hide(balls), Show(home));
    }

    // A scroller item's lock: its picture greys out and a lock shows over it while the item is locked.
    private static ItemLocker Locker(GameObject item, Image image)
    {
        // The locked colour is a dark grey (0.2, 0.2, 0.2) at full alpha; the lock picture is a
        // child of item, added after its existing children.
        var locker = item.AddComponent<ItemLocker>();
        Set(locker, "itemImage", image);
        Set(locker, "lockImage", Picture("Lock", item).gameObject);
        Set(locker, "lockedColor", new Color(0.2f, 0.2f, 0.2f, 1));
        return locker;
    }

    private static void BuildBackgroundsScreen()
    {
        GameObject screen = backgrounds.gameObject;
        ScreenName(screen, "Backgrounds");
        var unlocked = Label("BackgroundsUnlocked", screen);
        var name = Label("BackgroundName", screen);
        var condition = Label("BackgroundCondition", screen);
        GameObject scroller = Ui("BackgroundScroller", screen);
        var controller = scroller.AddComponent<BackgroundScrollerController>();
        Set(scroller.AddComponent<SnapScroller>(), "snapScrollerController", controller);
        var items = new List<GameObject>();
        foreach (Sprite sprite in backgroundSprites)
        {
            // Here the thumbnail picture is itself the item and also carries its locker, so the
            // lock picture becomes the thumbnail's child. The locker is not kept, since the
            // controller is given only the thumbnails.
            var image = Picture(sprite.name, scroller, sprite);
            Locker(image.gameObject, image);
            items.Add(image.gameObject);
        }
        Set(controller, "backgroundsThumnails", items);
        Set(controller, "unlockStatusText", unlocked);
        Set(controller, "nameText", name);
        Set(controller, "unlockConditionText", condition);
        Set(controller, "selectButton", Btn("BackgroundSelect", screen, controller.SelectViewingBackground).gameObject);
        Set(controller, "playButton", Btn("BackgroundPlay", screen, Hide(backgrounds), Show(tutorial)).gameObject);
        Set(controller, "selectItemSoundFxDelegate", Event(selectSound.Play));
        Btn("BackgroundsBack", screen, Hide(backgrounds), Show(home));
    }

    private static void BuildMenus()
    {
        GameObject screen = statistics.gameObject;
        ScreenName(screen, "Statistics");
        // Each statistic gets its own label on the statistics screen.
        var displayer = screen.AddComponent<StatisticsDisplayer>();
        Set(displayer, "totalGames", Label("TotalGames", screen));
        Set(displayer, "totalBaskets", Label("TotalBaskets", screen));
        Set(displayer, "cleanShots", Label("CleanShots", screen));
        Set(displayer, "offBoard", Label("OffBoard", screen));
        Set(displayer, "highShots", Label("HighShots", screen));
        Set(displayer, "buzzBeater", Label("BuzzerBeaters", screen));
        Set(displayer, "bestCombo", Label("BestCombo", screen));
        Btn("StatisticsBack", screen, Hide(statistics), Show(home));

        GameObject panel = testPanel.gameObject;
        var test = panel.AddComponent<TestPanelController>();
        Btn("UnlockAllBalls", panel, test.UnlockAllBall);
        Btn("ClearData", panel, test.ClearData);
        Btn("TestCoins", panel, test.MassiveCoins);
        Btn("TestScores", panel, test.MassiveArcade);
        // Each click adds 10 to the current score.
        Btn("AddScore", panel, () => test.AddCurrentScore(10));
        Btn("UnlockPractice", panel, test.UnlockPracticeMode);
        Btn("DisableReview", panel, test.DisableNativeReviewRequest);
        Btn("Crash", panel, test.CauseCrash);
        // The panel lies over a game too: back to home only when it was opened there.
        Btn("TestBack", panel, Hide(testPanel), () => { if (!play.gameObject.activeSelf && !gameOver.gameObject.activeSelf) home.SetGameObjectActive(true); });

        // The remove-ads and waiting screens get only a message, plus an OK button on remove-ads;
        // the purchaser holds both screens.
        Label("RemoveAdsText", removeAds.gameObject, "ADS REMOVED. THANK YOU!");
        Btn("RemoveAdsOk", removeAds.gameObject, Hide(removeAds));
        Label("WaitingText", waiting, "PLEASE WAIT...");
    }

    // The card that a finished game's screenshot is taken of, outside the visible canvas.
    private static void BuildSharing()
    {
        // The sharing camera renders into its own 540 by 960 render texture with a 24-bit depth
        // buffer, not to the screen.
        var camera = Obj("Sharing Camera").AddComponent<Camera>();
        camera.targetTexture = new RenderTexture(540, 960, 24);
        // The card is a root UI object, separate from the visible canvas, and it starts inactive.
        GameObject card = Ui("Sharing Canvas", null, false);
        screenshotSharer = Obj("Screenshot Sharer").AddComponent<ScreenshotSharer>();
        Set(screenshotSharer, "sharingCamera", camera);
        Set(screenshotSharer, "sharingCanvas", card);
        // One picture per background sprite, in sprite order, all children of the card.
        Set(screenshotSharer, "backgrounds", backgroundSprites.Select(sprite => Picture(sprite.name, card, sprite).gameObject).ToList());
        Set(screenshotSharer, "modeText", Label("ShareMode", card));
        Set(screenshotSharer, "shareText", Label("ShareScore", card));
        Set(screenshotSharer, "ballImage", Picture("ShareBall", card));
        // These two are public fields, set directly instead of through Set.
        screenshotSharer.shareMessage = "I've just scored [score]! Can you beat it?";
        screenshotSharer.screenshotFilename = "score.png";
    }
}
