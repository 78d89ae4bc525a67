// Job tests 16-30 of shared/jobs.md: each plays the example's scene through typed commands and checks what the job produces.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using static Tools;

/// <summary>
/// Each fact builds a command script from the shared pieces below, plays it with Play.Fresh in a
/// new load context and data folder, then checks the printed Output as a whole, the slice after one
/// show via Show, or live scene objects read through reflection and dynamic. A later p.Run on the
/// same Play reuses its data folder but replaces Output, so checks after it see only the new run.
/// </summary>
public class MoreJobTests
{
    /// <summary>
    /// Start clicks Play, then Dismiss to close the tutorial; Home waits 10 seconds before clicking
    /// Home.
    /// </summary>
    const string B = "tap\nbasket\n", Start = "click Play\nclick Dismiss\n", Home = "wait 10\nclick Home\n";
    // A first game scored 1 (the best to beat), then a second game started.
    const string TwoGames = Start + B + Home + Start;
    /// <summary>
    /// Per job 29, the panel's TestScores button sets the best score to 150. That is well over the
    /// 10 that Game needs to skip the tutorial.
    /// </summary>
    static readonly string TestScores = Panel("TestScores");
    // A game of one basket with the tutorial skipped (best score 10 or more).
    const string Game = "click Play\n" + B + Home;

    // What the n-th show printed, and what came after it up to the next show (0: all before the first).
    static string Show(Play p, int n) { return p.Output.Split("> show")[n]; }
    /// <summary>
    /// Counts non-overlapping occurrences: splitting "xaxa" on "a" gives three pieces, so the count
    /// is 2.
    /// </summary>
    static int Count(string s, string part) { return s.Split(part).Length - 1; }
    // A setup that runs the scene as on an iPhone.
    static readonly Action<Assembly, Assembly> IPhone = (engine, _) => engine.GetType("UnityEngine.Application").GetProperty("platform")
        .SetValue(null, Enum.Parse(engine.GetType("UnityEngine.RuntimePlatform"), "IPhonePlayer"));

    /// <summary>
    /// TestCoins gives the coins for two spins. The first show is on the locked second background,
    /// the second after both spins, and the third after selecting it.
    /// </summary>
    [Fact] // 16
    public void BackgroundsUnlockByBallsAndSelectionIsSaved()
    {
        // One spin: open the wheel, spin, wait 2 seconds for it to stop, then go back.
        const string spin = "click Spin\nclick SpinNow\nwait 2\nclick SpinBack\n";
        var p = Play.Fresh("click Backgrounds\nswipe left\nshow\nclick BackgroundsBack\nclick Test\nclick TestCoins\nclick TestBack\n"
            + spin + spin + "show\nclick Backgrounds\nswipe left\nclick BackgroundSelect\nshow\n");
        // Show(p, 1) is everything printed from the first show up to the second, so the locked
        // page.
        Assert.Contains("BackgroundCondition: Unlock <B>3</B> balls to play", Show(p, 1));
        Assert.Contains("BackgroundSelect [button, disabled]", Show(p, 1));
        // After two spins the home screen carries the background notice and the spin cheered.
        Assert.Contains("NewBackgroundNotice: NEW!", Show(p, 2));
        Assert.Contains("[sound] Cheer", Show(p, 2));
        Assert.Contains("BackgroundsUnlocked: Unlocked 2/3", Show(p, 3));
        Assert.Contains("background: Background 2", Show(p, 3));
        // A new context on the same data folder shows the choice was saved and the notice cleared
        // once the backgrounds were viewed.
        p.Run("show\n");
        p.Has("background: Background 2");
        p.Lacks("NewBackgroundNotice");
    }

    [Fact] // 17
    public void StatisticsCountGamesAndTrickShotsAndAreSaved()
    {
        // The first game has a plain basket, then board, high and rim shots. It waits 6.5 seconds,
        // scores a late basket that counts as a buzzer beater, then refuses the second chance. Per
        // the score rules, a rim shot resets the combo, so the best combo is the first three
        // baskets.
        var p = Play.Fresh(Start + B + "tap\nbasket board\ntap\nbasket high\ntap\nbasket rim\nwait 6.5\nbasket\nwait 10\nclick SecondChanceNo\n");
        // The statistics come from a new context, so they must have been read back from the saved
        // data.
        p.Run("click Statistics\nshow\n");
        p.Has("TotalGames: 1\n  TotalBaskets: 5\n  CleanShots: 1\n  OffBoard: 1\n  HighShots: 1\n  BuzzerBeaters: 1\n  BestCombo: 3\n");
    }

    [Fact] // 18
    public void AchievementsReportProgressOnceLoaded()
    {
        // The second game adds five plain baskets and one off the board.
        var p = Play.Fresh(TwoGames + Rep(B, 5) + "tap\nbasket board\n");
        // No achievement is printed before the first Home click.
        Assert.DoesNotContain("[achievement]", p.Output.Substring(0, p.Output.IndexOf("> click Home")));
        p.Has("[achievement] achievement_baskets 6\n");
        p.Has("[achievement] achievement_arcade_star 42\n");
        p.Has("[achievement] achievement_clean_shots 50\n");
        p.Has("[achievement] achievement_off_the_board 10\n");
        p.Has("[achievement] achievement_combo 100\n");
        Assert.Equal(4, Count(p.Output, "achievement_combo")); // completed at combo 5: combo 6 is not reported
        // On an iPhone the Game Center ids are reported.
        Play.Fresh(TwoGames + B, IPhone).Has("[achievement] achievement_baskets_ios 1\n");
    }

    [Fact] // 19
    public void LeaderboardsGetTheBestScoresAfterACompletedGame()
    {
        // The first game scores 3 baskets over the 150 best from TestScores and ends normally. The
        // second is quit from the pause popup after losing focus.
        var p = Play.Fresh(TestScores + "click Play\n" + Rep(B, 3) + Home + "click Play\n" + B + "focus off\nclick Quit\n");
        p.Has("[leaderboard] leaderboard_arcade 150\n[leaderboard] leaderboard_time 100\n[leaderboard] leaderboard_wind 50\n[leaderboard] leaderboard_combo 3\n");
        // Exactly four leaderboard lines means the quit game submitted nothing.
        Assert.Equal(4, Count(p.Output, "[leaderboard]"));
        // The IPhone setup swaps in the _ios leaderboard ids.
        Play.Fresh(TwoGames, IPhone).Has("[leaderboard] leaderboard_arcade_ios 1\n");
    }

    [Fact] // 20
    public void SettingsSilenceSoundsMusicAndVibrationAndAreSaved()
    {
        // The first show is 1 second into play and the second is on the pause popup after focus is
        // lost. The three toggles are clicked on the home screen, and a game follows with
        // everything silenced.
        var p = Play.Fresh(Start + "wait 1\nshow\nfocus off\nshow\nclick Quit\nclick Sound\nclick Music\nclick Vibration\n" + Start + B + "wait 10\n");
        // During play the music is at 0.60; paused it rises to 1.00.
        Assert.Contains("music: on, volume 0.60", Show(p, 1));
        Assert.Contains("music: on, volume 1.00", Show(p, 2));
        // Everything printed from the Sound click on, including the game played afterwards.
        string off = p.Output.Substring(p.Output.IndexOf("> click Sound"));
        Assert.DoesNotContain("[sound]", off);
        Assert.DoesNotContain("[vibrate]", off);
        // The new context proves all three toggles were saved.
        p.Run("show\n" + Start + B);
        p.Has("SoundOff: SOUND OFF");
        p.Has("MusicOff: MUSIC OFF");
        p.Has("VibrationOff: VIBRATION OFF");
        p.Has("music: off");
        p.Lacks("[sound]");
    }

    [Fact] // 21
    public void InterstitialShowsAfterTheUnitSkipsTwoChances()
    {
        // The best of 150 from TestScores keeps the tutorial away. Three games are played before
        // the show and a fourth after it.
        var p = Play.Fresh(TestScores + Rep(Game, 3) + "show\n" + Game);
        // The first three completed games print no ad at all.
        Assert.DoesNotContain("[ad]", Show(p, 0));
        // The fourth game prints exactly one interstitial.
        Assert.Equal(1, Count(Show(p, 1), "[ad] interstitial shown"));
    }

    [Fact] // 22
    public void PurchasesUnlockOnlyWhenPaid()
    {
        // Three Mode clicks land on Practice, as in job 29. The script then tries to buy it,
        // swipes to the second ball and tries to unlock it. The three shows come after the Mode
        // clicks, after the purchase attempt and after the ball attempt.
        const string buy = "click Mode\nclick Mode\nclick Mode\nshow\nclick BuyPractice\nshow\nclick Balls\nswipe left\nclick BallUnlock\nshow\n";
        // Without a setup the store declines every purchase and the restore returns nothing.
        var p = Play.Fresh("click RemoveAds\nclick Restore\n" + buy);
        p.Has("[store] purchase of remove_ads declined");
        p.Has("[store] restore returned nothing");
        p.Has("[store] purchase of practice_mode declined");
        p.Has("[store] purchase of ball_01 declined");
        p.Lacks("Waiting Screen");
        p.Lacks("Remove Ads Screen");
        Assert.Contains("RemoveAds [button]\n", Show(p, 1));
        Assert.Contains("PracticePrice: $0.99", Show(p, 2));
        // Practice stays locked after the declined purchase, so there is no Play button.
        Assert.DoesNotContain("  Play [button]", Show(p, 2));
        Assert.Contains("BallsUnlocked: Unlocked 1/6", Show(p, 3));

        // Setting the private static Store.paid before the scene loads makes every purchase
        // succeed. The paid ball opens the Spin screen, hence SpinBack. Four games under
        // TestScores then follow.
        p = Play.Fresh("click RemoveAds\n" + buy + "click SpinBack\nclick Restore\nclick Mode\n" + TestScores + Rep(Game, 4) + "click Balls\nshow\n",
            (engine, scripts) => engine.GetType("Billing.Store").GetField("paid", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true));
        p.Has("[store] purchase of remove_ads paid");
        p.Lacks("Waiting Screen");
        Assert.Contains("RemoveAdsText: ADS REMOVED. THANK YOU!", Show(p, 1));
        Assert.Contains("RemoveAds [button, disabled]", Show(p, 1));
        Assert.Contains("confetti: playing", Show(p, 1));
        Assert.Contains("Play [button]", Show(p, 2));
        Assert.Contains("SpinBallName: BALL 2", Show(p, 3));
        p.Has("[store] restore returned remove_ads, practice_mode, ball_00");
        Assert.Contains("BallsUnlocked: Unlocked 6/6", Show(p, 4));
        // Each of the four completed games submits the 150 best.
        Assert.Equal(4, Count(p.Output, "leaderboard_arcade 150"));
        // With ads removed, no interstitial appears, unlike the fourth game in job 21.
        p.Lacks("[ad] interstitial");
    }

    [Fact] // 23
    public void RatingAskedAfterANewBestGivesCoins()
    {
        // Four plain baskets in a row score 1 + 2 + 3 + 4 = 10, a new best over the first game's
        // 1. This pattern matches job 24, where two baskets give 3.
        var p = Play.Fresh(TwoGames + Rep(B, 4) + "wait 10\nclick SecondChanceNo\nshow\nwait 2\nshow\nclick Continue\nshow\nclick RateYes\nwait 1\nclick Take\nshow\n");
        Assert.Contains("SpecialTitle: NEW BEST SCORE!", Show(p, 1));
        // Right after the refusal, the Continue button is not up yet; it is there 2 seconds later.
        Assert.DoesNotContain("Continue", Show(p, 1));
        Assert.Contains("Continue [button]", Show(p, 2));
        Assert.Contains("FreeCoinsOffer: 150 for FREE!", Show(p, 3));
        Assert.Contains("[url] market://details?id=", Show(p, 3));
        // 160 is the starting 10 coins, as left by ClearData in job 29, plus the 150 free coins
        // offered.
        Assert.Contains("coins: 160 ", Show(p, 4));
    }

    [Fact] // 24
    public void ShareHandsTheScoreCardToTheShareSheet()
    {
        // Two baskets score 1 + 2 = 3, a new best over 1, so the game over screen offers Share.
        var p = Play.Fresh(TwoGames + B + B + "wait 10\nclick Share\n");
        p.Has("[share] I've just scored 3! Can you beat it?");
        Type text = p.Engine.GetType("UnityEngine.UI.Text"), image = p.Engine.GetType("UnityEngine.UI.Image");
        // The card's texts and ball image are read from the live scene objects, not from the
        // printout.
        Assert.Equal("ARCADE", (string)Obj(p, "ShareMode").GetComponent(text).text);
        Assert.Equal("3", (string)Obj(p, "ShareScore").GetComponent(text).text);
        Assert.Equal("Ball 1", (string)Obj(p, "ShareBall").GetComponent(image).sprite.name);
        // The next game releases the card.
        dynamic card = ((dynamic)p.Find("WellaZo.ScreenshotSharer")).CapturedScreenshot;
        ((dynamic)p.Static("Entry", "Instance")).gameStages.StartGame();
        // One 60th-second step lets the new game release the captured screenshot.
        p.Call("UnityEngine.Host", "Step", 1f / 60);
        // Equals(null) is true for a UnityEngine.Object that has been destroyed.
        Assert.True(card.Equals(null));
    }

    [Fact] // 25
    public void GameOverShowsBestAndCineOrNewRecordWithConfetti()
    {
        // The first game scores 1 + 2 + 3 = 6. The second repeats that and adds a rim shot that
        // scores 1, for 7. The first show comes at once, the second 2 seconds later, and the third
        // 2 seconds into the second game over.
        var p = Play.Fresh(Start + Rep(B, 3) + "wait 10\nclick SecondChanceNo\nshow\nwait 2\nshow\nclick Home\n"
            + Start + Rep(B, 3) + "tap\nbasket rim\nwait 10\nclick SecondChanceNo\nwait 2\nshow\n");
        Assert.Contains("GameOverScore: 0\n  GameOverBest: 6\n  CineBall [Ball 1]\n  Home", Show(p, 1)); // counting up
        Assert.Contains("confetti: none", Show(p, 1));
        Assert.Contains("GameOverScore: 6\n", Show(p, 2));
        // The cheer comes only after the refusal, within the counting-up part.
        Assert.Contains("[sound] Cheer", Show(p, 2).Substring(Show(p, 2).IndexOf("> click SecondChanceNo")));
        // 7 beats the best of 6, so the new record replaces the best and the ball.
        Assert.Contains("GameOverScore: 7\n  NewRecord: NEW RECORD\n", Show(p, 3));
        Assert.Contains("Share [button]", Show(p, 3));
        Assert.DoesNotContain("GameOverBest", Show(p, 3));
        Assert.DoesNotContain("CineBall", Show(p, 3));
        Assert.Contains("confetti: playing", Show(p, 3));
    }

    [Fact] // 26
    public void AnalyticsEventsAreLoggedAndEarlyOnesFlushed()
    {
        // An event logged before the scene loads (the Facebook SDK not ready) waits, then comes first.
        var p = Play.Fresh(TwoGames + Rep(B, 17) + "wait 10\nclick SecondChanceYes\n" + B + "wait 12\nclick Continue\nclick RateYes\nwait 1\nclick Take\nclick Share\n",
            (engine, scripts) => scripts.GetType("FMod.Analytics").GetMethod("LogEvent").Invoke(null, new object[] { "Early", 1f, null }));
        // Early was logged during setup, before the scene existed, yet it is printed first of all.
        Assert.StartsWith("[analytics] Early 1\n[analytics] SetScreen 1 screen_name=Home screen_class=AppRoot\n", p.Output);
        foreach (string e in new[] { "SetScreen 1 screen_name=Play", "SetScreen 1 screen_name=GameOver", "SecondChance_Show 1", "SecondChance_Accept 1",
            "UnlockedWindMode 1", "ShowRatingNonNative_0 1", "AcceptRating_0 1", "ShowShareNative 1" })
            p.Has("[analytics] " + e);
    }

    [Fact] // 27
    public void PlayFeedbackFollowsTheBall()
    {
        // Seven taps 0.4 seconds apart with no basket fly the ball to the height limit. Then comes
        // a basket, two bounces, and four more baskets.
        var p = Play.Fresh(Start + Rep("tap\nwait 0.4\n", 7) + "show\n" + B + "show\nbounce 8\nbounce 0\n" + Rep(B, 4) + "show\n");
        // Flown left past the screen's edge it wraps to the right; it stops at the height limit, marker filled.
        Assert.Contains("ball: shown at (2.60, 8.00), Ball 1, normal trail, shadow at (2.60, -4.50) size 0.00", Show(p, 1));
        // HeightFill shows only while the ball is at its 8.00 limit.
        Assert.Contains("MiniBall [Ball 1]\n  HeightFill\n", Show(p, 1));
        Assert.Contains("[sound] Basket", Show(p, 1));
        Assert.Contains("[sound] Cheer", Show(p, 1));
        Assert.DoesNotContain("HeightFill", Show(p, 2));
        Assert.DoesNotContain("camera: (0.00, 0.00)", Show(p, 2));
        // The backreference makes the hoop's shadow share the hoop's x coordinate.
        Assert.Matches(@"\nhoop: \w+ at \(([-.\d]+), [-.\d]+\).* shadow at \(\1, -4\.50\)", Show(p, 2));
        Assert.Equal(1, Count(Show(p, 2), "[sound] Bounce"));
        // The fifth basket in a row reaches on fire, which per the score rules begins at combo 5.
        Assert.Contains("fire trail, tinted", Show(p, 3));
    }

    [Fact] // 28
    public void MusicWarmsUpAtGameStart()
    {
        // The show just after the game starts catches the music mid-warm-up; one second later it
        // is at full play volume.
        var p = Play.Fresh(Start + "show\nwait 1\nshow\n");
        Assert.Equal(1, Count(p.Output, "[sound] Music"));
        Assert.Contains("music: on, volume 0.24, pitch 1.00", Show(p, 1));
        Assert.Contains("music: on, volume 0.60, pitch 1.00", Show(p, 2));
    }

    [Fact] // 29
    public void TestPanelSetsAndClearsData()
    {
        // Every panel button is clicked on the home screen; Crash prints both crashlytics lines.
        var p = Play.Fresh("click Test\nclick UnlockAllBalls\nclick TestCoins\nclick TestScores\nclick AddScore\nclick UnlockPractice\nclick DisableReview\nclick Crash\nshow\n");
        p.Has("[crashlytics] crash requested\n[crashlytics] non-fatal exception reported\n");
        p.Has("score: 10\n");
        // DisableReview is checked on the static flag itself, since it prints nothing.
        Assert.True((bool)p.Static("NativeReviewRequest", "disableNativeRequest"));
        // This runs in a new context, so the panel's changes come from saved data. After the
        // checks, ClearData wipes them.
        p.Run("show\nclick Mode\nclick Mode\nclick Mode\nshow\nclick Balls\nshow\nclick BallsBack\nclick Test\nclick ClearData\n");
        Assert.Contains("BestScore: 150", Show(p, 1));
        Assert.Contains("TotalCoins: 1000", Show(p, 1));
        Assert.Contains("  Play [button]", Show(p, 2));
        Assert.Contains("Unlocked 6/6", Show(p, 3));
        // After ClearData, the defaults return: best 0, 10 coins and one ball.
        p.Run("show\nclick Balls\nshow\n");
        p.Has("BestScore: 0");
        p.Has("TotalCoins: 10\n");
        p.Has("Unlocked 1/6");
        // AddScore during a game adds 10 to the current score: one basket's 1 plus 10 gives 11,
        // and play goes on.
        p.Run(Start + B + "click Test\nclick AddScore\nclick TestBack\nshow\n");
        In(p.Output, "Play Screen\n  Score: 11\n", "stage: Playing");
    }

    [Fact] // 30
    public void DevToolsLogDestroyAndGather()
    {
        // Empty commands only load the scene, for the direct calls that follow.
        var p = Play.Fresh("");
        // Warnings and errors are printed with a prefix. Alert's first argument is a count, so 2
        // prints "d" twice.
        Assert.Equal("a\nWarning: b\nError: c\nError: d\nError: d\n", Printed(() =>
        {
            p.Call("FENRADEX.FHLog", "Log", "a");
            p.Call("FENRADEX.FHLog", "LogWarning", "b");
            p.Call("FENRADEX.FHLog", "LogError", "c");
            p.Call("FENRADEX.DevTool.IssueAlert", "Alert", 2, "d");
        }));

        Type helper = p.Scripts.GetType("FENRADEX.DevTool.ObjectHelper"), text = p.Engine.GetType("UnityEngine.UI.Text");
        // The true flag includes inactive objects, so it finds more texts than the false flag
        // does.
        var all = (Array)Generic(helper, "GetAllObjectsInCurrentActiveScene", text, true);
        var active = (Array)Generic(helper, "GetAllObjectsInCurrentActiveScene", text, false);
        Assert.True(all.Length > active.Length && active.Length > 0);
        // The destruction takes effect on the next frame step, and the BallFlapper component goes
        // with the Ball object.
        Generic(helper, "SafeDestroy", p.Engine.GetType("UnityEngine.GameObject"), Obj(p, "Ball"));
        p.Call("UnityEngine.Host", "Step", 1f / 60);
        Assert.Null(p.Find("BallFlapper"));

        Type temporary = p.Scripts.GetType("FENRADEX.DevTool.TemporaryScriptableObject"), asset = p.Scripts.GetType("StatisticsManager");
        // Instances are kept per name: the same name returns the same object, and a new name
        // creates another.
        dynamic first = Generic(temporary, "GetTemporaryScriptableObject", asset, "Temp");
        Assert.Equal("Temp", (string)first.name);
        Assert.Same(first, Generic(temporary, "GetTemporaryScriptableObject", asset, "Temp"));
        Assert.NotSame(first, Generic(temporary, "GetTemporaryScriptableObject", asset, "Other"));
    }

    [Fact] // 30: the dev components, on an object added to a loaded scene
    public void DevComponentsShakeColourAndLayOut()
    {
        var p = Play.Fresh("");
        // The components' settings are private instance fields, set through reflection.
        const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
        Func<string, Type> type = name => p.Scripts.GetType(name) ?? p.Engine.GetType(name);
        // The new object joins the loaded scene, so the frame steps below update its components.
        dynamic tools = Activator.CreateInstance(type("UnityEngine.GameObject"), "Tools"), camera = Obj(p, "Main Camera").transform;
        dynamic periodic = tools.AddComponent(type("PeriodicShake")), random = tools.AddComponent(type("RandomShake"));
        dynamic image = tools.AddComponent(type("UnityEngine.UI.Image")), colour = tools.AddComponent(type("UIRandomColorSetter"));
        type("UIRandomColorSetter").GetField("graphic", field).SetValue(colour, image);
        colour.Set();
        float max = Math.Max(image.color.r, Math.Max(image.color.g, image.color.b)), min = Math.Min(image.color.r, Math.Min(image.color.g, image.color.b));
        // A fully saturated colour has one channel at 1 and one at or near 0.
        Assert.True(max == 1f && min < 0.01f);
        // Away from the origin, the camera shakes in place; a shake played again midway still ends where the camera was.
        camera.position = (dynamic)Activator.CreateInstance(type("UnityEngine.Vector3"), 1f, 2f, -10f);
        var start = camera.position.ToString();
        foreach (dynamic shake in new[] { periodic, random })
        {
            shake.PlayShake();
            p.Call("UnityEngine.Host", "Step", 1f / 60);
            Assert.NotEqual(start, camera.position.ToString());
            // After one frame, the camera is off its start point but within 0.1 of it on both
            // axes.
            Assert.True(Math.Abs(camera.position.x - 1) <= 0.1 && Math.Abs(camera.position.y - 2) <= 0.1);
            shake.PlayShake();
            // 40 frames, about two-thirds of a second, let the replayed shake run out.
            for (int i = 0; i < 40; i++) p.Call("UnityEngine.Host", "Step", 1f / 60);
            // Positions are compared as printed strings, so they must match at the printed
            // precision.
            Assert.Equal(start, camera.position.ToString());
        }

        dynamic list = Activator.CreateInstance(type("UnityEngine.GameObject"), "List"), content = Activator.CreateInstance(type("UnityEngine.GameObject"), "Content");
        // The RectTransform serves as the items' parent and as both of the view's private
        // references.
        content = content.AddComponent(type("UnityEngine.RectTransform"));
        list.AddComponent(type("UnityEngine.RectTransform"));
        for (int i = 0; i < 7; i++) ((dynamic)Activator.CreateInstance(type("UnityEngine.GameObject"), "Item")).transform.SetParent(content);
        dynamic view = list.AddComponent(type("ItemSnappedScrollView"));
        type("ItemSnappedScrollView").GetField("fullWidthReference", field).SetValue(view, content);
        type("ItemSnappedScrollView").GetField("content", field).SetValue(view, content);
        // A single frame step is enough for the view to set up its slider.
        p.Call("UnityEngine.Host", "Step", 1f / 60);
        Assert.Equal(4f, (float)list.GetComponent(type("UnityEngine.UI.Slider")).maxValue); // 7 items, a first page of 2
    }
}
