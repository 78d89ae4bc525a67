// Job tests 1-15 of shared/jobs.md: each plays the example's scene through the commands a user types and checks what the job must produce.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;
using static Tools;

/// <summary>
/// Each test creates a Play, feeds it a script of typed commands (clicks, taps, baskets, waits,
/// shows) and checks, by index, the parts that Run cuts at each show. Several tests run the same
/// Play again and check that best scores, coins, mode or unlocks are still there. Some also use
/// reflection, through play.Static, play.Call, play.Scripts and the setup callback, to read or set
/// state the printed output does not show.
/// </summary>
public class JobTests
{
    // An Arcade game from home, past the tutorial; time running out and the freeze ending; the test panel's buttons.
    const string Game = "click Play\nclick Dismiss\ntap\n", Over = "wait 20\n";

    // Plays the commands on the play's data folder (each must run cleanly); part i is what came out up to and including the i-th `show` (the last part: after the last show).
    static string[] Run(Play play, string commands, Action<Assembly, Assembly> setup = null)
    {
        play.Run(commands, setup);
        // This checks the play's Output rather than a single part, so a failed command anywhere in
        // the script fails the test.
        Out(play.Output, "Exception", "error:", "not on the screen", "is disabled");
        return Parts(play.Output);
    }

    /// <summary>
    /// A new Play on each call, dropped afterwards, for tests that never check saved state.
    /// </summary>
    static string[] Fresh(string commands, Action<Assembly, Assembly> setup = null) => Run(new Play(), commands, setup);



    /// <summary>
    /// Returns the first line that begins with start, from its leading newline to the line's end,
    /// because . stops at a newline; it returns an empty string when no line matches.
    /// </summary>
    static string Line(string text, string start) => Regex.Match(text, "\n" + Regex.Escape(start) + ".*").Value;

    [Fact]
    public void Job01_StartLoadsTheSceneAndShowsHome()
    {
        var play = new Play();
        var s = Run(play, "show\nwait 0.1\nshow\n");
        In(s[0], "Home Screen", "ModeText: MODE: ARCADE", "BestScore: 0", "TotalCoins: 10", "ball: shown", "hoop: left");
        In(s[1], "ball: hidden");
        Assert.True((bool)play.Static("Facebook.Unity.FB", "IsInitialized"));
        Assert.NotNull(play.Static("GooglePlayGames.PlayGamesPlatform", "Instance"));

        // A car drives across the first background from the start, and again once it is selected after another one.
        Run(play, "wait 3\n", Seed(1));
        CarDrives(play);
        // Select the background one swipe to the left, then swipe back and select the first again;
        // a second later its car must be moving once more.
        Run(play, Panel("UnlockAllBalls") + "click Backgrounds\nswipe left\nclick BackgroundSelect\nswipe right\nclick BackgroundSelect\nwait 1\n", Seed(1));
        CarDrives(play);
    }

    static void CarDrives(Play play)
    {
        // Single requires exactly one active object whose name starts with Car and a space, so no
        // car, or two, fails here.
        Func<float> x = () => Objects(play).Single(o => o.name.StartsWith("Car ") && o.activeInHierarchy).transform.position.x;
        float before = x();
        play.Call("UnityEngine.Host", "Step", 0.1f);
        Assert.True(x() > before);
    }

    [Fact]
    public void Job02_ArcadeGameScoresRefillsTheClockAndEnds()
    {
        var play = new Play();
        var s = Run(play, "click Play\nshow\nclick Dismiss\ntap\nwait 0.3\nshow\nbasket\nwait 1\nbasket\nshow\nwait 6.1\nshow\n" + Over + "show\n");
        In(s[0], "ArcadeTutorial: TAP TO BOUNCE");
        In(s[1], "stage: Playing", "countdown: 6.00");
        Assert.True(Num(s[1], "ball: shown at (") < -0.1);
        // Two baskets give 1 + 2 = 3 points, and the countdown is back at 5.98 although a full
        // second has passed since the first basket; the leading newline makes hoop: left match
        // only a line that starts with it, not the leaving hoop line.
        In(s[2], "score: 3", "countdown: 5.98", "\nhoop: left", "leaving hoop: right");
        In(s[3], "stage: Freezing", "time scale: 0.50", "TimeUpText: TIME UP!", "[vibrate]");
        Out(s[3], "leaving hoop");
        In(s[4], "Game Over Screen", "GameOverBest: 3", "stage: NotInGame", "ball: hidden");
        In(Run(play, "show\n")[0], "BestScore: 3");
    }

    [Fact]
    public void Job03_TrickShotsCombosOnFireAndNewRecord()
    {
        // Each basket adds the combo count: 1 + 2 + 3 + 4 + 5 make 15 in the first game, and in
        // the second, six baskets make 21, which passes the saved 15 only at the sixth.
        var s = Fresh(Game + "basket\nshow\nbasket board\nshow\nbasket high\nshow\nwait 6.1\nbasket\nshow\nbasket\nshow\n"
            + Over + "click SecondChanceNo\nclick Home\nclick Play\nshow\n" + Basket(6) + "show\n");
        In(s[0], "TrickShotText: CLEAN SHOT", "score: 1");
        Out(s[0], "ComboText");
        In(s[1], "TrickShotText: OFF THE BOARD", "ComboText: 2x COMBO", "score: 3");
        In(s[2], "TrickShotText: HIGH SHOT", "ComboText: 3x COMBO", "score: 6");
        // This basket comes 6.1 s in, during the freeze after Time Up, yet it still scores as a
        // buzzer beater and puts the stage back to Playing.
        In(s[3], "[sound] Time Up", "TrickShotText: BUZZER BEATER", "ComboText: 4x COMBO", "score: 10", "stage: Playing");
        In(s[4], "ComboText: ON FIRE! 5x", "score: 15", "on fire: yes", "fire trail", "net burning", "[vibrate]");
        Out(string.Concat(s.Take(5)), "NEW RECORD");
        In(s[5], "stage: Playing", "score: 0");
        In(s[6], "TrickShotText: NEW RECORD", "ComboText: ON FIRE! 6x", "score: 21");
    }

    [Fact]
    public void Job04_TimeModeClockBonusAndBest()
    {
        var play = new Play();
        var s = Run(play, "click Mode\n" + Game + "wait 1\nshow\nbasket rim\nwait 1.5\nshow\nbasket high\nshow\nwait 65\nshow\n");
        In(s[0], "TimeClock: 01 : 00", "countdown: 60.00");
        In(s[1], "TimeClock: 00 : 58");
        Out(s[1], "+1s");
        In(s[2], "TimeBonusText: +1s");
        // Only the high basket runs between these two shows, so the clock gains its 1 s bonus less
        // the little time that passes; the rim basket before it gave none.
        Assert.InRange(Num(s[2], "countdown: ") - Num(s[1], "countdown: "), 0.8, 1);
        In(s[3], "Game Over Screen", "GameOverBest: 2");
        In(Run(play, "show\n")[0], "ModeText: MODE: TIME", "BestScore: 2");
    }

    [Fact]
    public void Job05_WindModeUnlocksAt150AndBlowsTheBall()
    {
        // Four Mode clicks go around the modes back to Arcade, and Basket(17) then scores 1 + 2 +
        // ... + 17 = 153, past the 150 the lock asks for.
        var s = Fresh("click Mode\nclick Mode\nshow\nclick Mode\nclick Mode\n" + Game + "wait 0.1\nshow\n" + Basket(17) + Over
            + "click SecondChanceNo\nshow\nclick Home\nclick Mode\nclick Mode\nclick Play\nclick Dismiss\ntap\nwait 0.1\nshow\nbasket\nbasket\nshow\nbasket\nshow\n", Seed(1));
        In(s[0], "ModeText: MODE: WIND", "WindLockText: Get at least <B>150</B> best score in Arcade mode to unlock!");
        // The leading newline and two spaces match only the Play button's own line, not SpinPlay,
        // BallPlay or other names ending in Play.
        Out(s[0], "\n  Play [button]");
        In(s[2], "HomeWindNotice: WIND MODE UNLOCKED!", "[analytics] UnlockedWindMode");
        In(s[3], "mode: Wind", "stage: Playing", "[sound] Wind Change");
        // calm is the negated x the ball had 0.1 s after the same tap in Arcade; wind is the first
        // number of the wind line.
        float wind = Num(s[3], "wind: ("), calm = -Num(s[1], "ball: shown at (");
        Assert.InRange(wind, 0.3, 2.5);
        // The hoop is on the right: the wind pushes the ball back by its share of the flap's 1.5 sideways.
        Assert.InRange(Num(s[3], "ball: shown at (") / calm, (1.5 - wind) / 1.5 - 0.05, (1.5 - wind) / 1.5 + 0.05);
        Assert.Equal(Line(s[3], "wind:"), Line(s[4], "wind:"));
        Assert.NotEqual(Line(s[4], "wind:"), Line(s[5], "wind:"));
        In(s[5], "[sound] Wind Change");
    }

    [Fact]
    public void Job06_PracticeModeAfterItsPurchase()
    {
        const string again = "click PracticeNoWind\nfocus off\nclick Quit\nclick Play\nclick PracticeClose\n";
        var play = new Play();
        var s = Run(play, "click Mode\nclick Mode\nclick Mode\nclick BuyPractice\nshow\n" + Panel("UnlockPractice") + "click Play\nshow\n"
            + "click PracticeClose\nbasket\nwait 10\nshow\nfocus off\nclick Quit\nshow\n" + Panel("TestScores") + "click Play\nclick PracticeClose\nshow\n"
            + again + "click PracticeNoWind\nfocus off\nclick Quit\nclick Play\nshow\nclick PracticeWind\nshow\n", Seed(1));
        // The store declines the purchase, so no Play button shows until the UnlockPractice test
        // button that follows.
        In(s[0], "ModeText: MODE: PRACTICE", "PracticePrice: $0.99", "[store] purchase of practice_mode declined");
        Out(s[0], "\n  Play [button]", "BestScore");
        In(s[1], "PracticeTutorial: PRACTICE: NO CLOCK, NO SCORE");
        In(s[2], "stage: Playing", "PracticeClock: NO CLOCK", "best: none", "countdown: none");
        Out(s[2], "  Score:");
        In(s[3], "Home Screen", "stage: NotInGame");
        Out(s[3], "Game Over Screen");
        In(s[4], "PracticeAskWind: PRACTICE WITH WIND?");
        In(s[5], "PracticeAskWind");
        Out(s[5], "PracticeTutorial");
        In(s[6], "stage: Playing");
        Out(s[6], "wind: (0.00, 0.00)");
        // A hoop enabled again in Practice drops a coin it still carries.
        Type detector = play.Scripts.GetType("ScoreDetector"), spawner = play.Scripts.GetType("CoinSpawner");
        // The last active object carrying a ScoreDetector is taken as the hoop, and its
        // CoinSpawner's private coinObject is read by reflection; dynamic resolves SetActive and
        // activeSelf at run time.
        dynamic hoop = Objects(play).Last(o => o.activeInHierarchy && o.GetComponent(detector) != null);
        dynamic coin = spawner.GetField("coinObject", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hoop.GetComponent(spawner));
        // Each of eight rounds turns the coin on and re-enables the hoop, and the coin must be off
        // every time.
        for (int i = 0; i < 8; i++)
        {
            coin.SetActive(true);
            hoop.SetActive(false);
            hoop.SetActive(true);
            Assert.False((bool)coin.activeSelf);
        }
    }

    [Fact]
    public void Job07_ModeSwitchCyclesWithLocksAndOneTimeNotice()
    {
        var play = new Play();
        var s = Run(play, "show\nclick Mode\nshow\nclick Mode\nshow\nclick Mode\nshow\nclick Mode\nshow\n" + Panel("TestScores") + "show\nclick Mode\nclick Mode\nshow\n");
        In(s[0], "ModeText: MODE: ARCADE", "\n  Play [button]", "BestScore");
        In(s[1], "ModeText: MODE: TIME", "\n  Play [button]", "BestScore");
        In(s[2], "ModeText: MODE: WIND", "WindLockText");
        Out(s[2], "\n  Play [button]");
        In(s[3], "ModeText: MODE: PRACTICE", "PracticePrice");
        Out(s[3], "\n  Play [button]", "BestScore");
        In(s[4], "ModeText: MODE: ARCADE", "\n  Play [button]");
        // After the TestScores button the unlock notice shows at home; once Wind mode has been
        // seen it is gone, even in a new Run.
        In(s[5], "WindModeUnlocked: WIND MODE UNLOCKED!");
        In(s[6], "ModeText: MODE: WIND", "\n  Play [button]");
        Out(s[6], "WindModeUnlocked", "WindLockText");
        Out(Run(play, "show\n")[0], "WindModeUnlocked");
    }

    [Fact]
    public void Job08_SecondChanceYesRevivesOnceNoEndsTheGame()
    {
        // Basket(3) gives 1 + 2 + 3 = 6; the revive resets the combo, so one more basket makes 7,
        // and the second game's 6 leaves the best at 7.
        var s = Fresh(Game + Basket(3) + Over + "show\nclick SecondChanceYes\nshow\nbasket\n" + Over + "show\nclick Home\n" + Game + Basket(3) + Over + "click SecondChanceNo\nshow\n");
        In(s[0], "Second Chance Screen", "stage: Freezing");
        In(s[1], "[ad] rewarded video shown", "stage: Playing", "countdown: 6.00", "combo: 0", "Wing: SECOND CHANCE!", "ball: shown at (0.00, -4.15)");
        Out(s[1], "Second Chance Screen");
        In(s[2], "Game Over Screen", "GameOverBest: 7");
        // The second time-up of the revived game goes straight to Game Over, so a game gets one
        // revive.
        Out(s[2], "SecondChance_Show", "Second Chance Screen");
        In(s[3], "SecondChance_Show", "Game Over Screen", "GameOverBest: 7", "stage: NotInGame");
        Out(s[3], "[ad]");
    }

    [Fact]
    public void Job09_PauseResumeAndQuitWithoutANewBest()
    {
        var play = new Play();
        // Losing focus during the freeze after time is up pauses it, taking the time scale from
        // 0.50 to 0.
        var s = Run(play, Game + "coin\nbasket\nwait 6.1\nfocus off\nshow\nclick Resume\nshow\nfocus off\nclick Quit\nshow\n", Seed(2));
        In(s[0], "Pause Popup", "stage: Freezing (paused)", "time scale: 0.00");
        In(s[1], "stage: Freezing", "time scale: 0.50");
        Out(s[1], "Pause Popup", "(paused)");
        // Quitting keeps the coin, 10 + 1 = 11, but drops the score, so the best stays 0.
        In(s[2], "Home Screen", "stage: NotInGame", "BestScore: 0", "TotalCoins: 11");
        Out(s[2], "Game Over Screen");
        In(Run(play, "show\n")[0], "BestScore: 0", "TotalCoins: 11");
    }

    [Fact]
    public void Job10_CoinsOnHoopsJoinTheTotalAtTheEnd()
    {
        var play = new Play();
        // Coins count per game and join the total of 10 only when the game ends: 10 + 2 = 12 after
        // going home.
        var s = Run(play, Game + "coin\nshow\nbasket\ncoin\nshow\n" + Over + "click Home\nshow\n", Seed(5));
        In(s[0], "GameCoins: 1", "coins: 10 (this game 1)");
        In(s[1], "GameCoins: 2", "coins: 10 (this game 2)");
        In(s[2], "TotalCoins: 12");
        In(Run(play, "show\n")[0], "TotalCoins: 12");
    }

    [Fact]
    public void Job11_FreeCoinsAfterAnAdAtMostEvery120Seconds()
    {
        const string away = "click Statistics\nclick StatisticsBack\nshow\n";
        // Each away pass leaves home for Statistics and returns before showing; FreeCoins is gone
        // after taking the coins and back once 121 s, past the 120 s limit, have gone by.
        var s = Fresh("show\nclick FreeCoins\nshow\nclick Take\n" + away + "wait 121\n" + away);
        In(s[0], "FreeCoins [button]");
        In(s[1], "[ad] rewarded video shown", "Coins Screen");
        Out(s[1], "Double [button]");
        float coins = Num(s[1], "CoinsValue: ");
        Assert.InRange(coins, 20, 49);
        // For example, 35 coins must give the text TotalCoins: 45; a whole float sum prints
        // without decimals.
        In(s[2], "TotalCoins: " + (10 + coins));
        Out(s[2], "FreeCoins [button]");
        In(s[3], "FreeCoins [button]");
        // The setup sets the engine assembly's non-public static Advertisement.ready to false
        // before the run; the second assembly goes unused.
        var noAd = Fresh("show\n", (engine, _) => engine.GetType("UnityEngine.Advertisements.Advertisement").GetField("ready", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false));
        Out(noAd[0], "FreeCoins [button]");
    }

    [Fact]
    public void Job12_FreeGiftCountdownAndIntervalByGiftCount()
    {
        var play = new Play();
        // Taking the first gift starts a 30-minute wait, shown just under it as 00 : 29 : 5x, and
        // disables the button.
        var s = Run(play, "show\nclick GetGift\nshow\nclick Take\n", Seed(3));
        In(s[0], "GiftReady: FREE GIFT!", "GetGift [button]\n");
        In(s[1], "Coins Screen", "Double [button]", "GiftCountdown: 00 : 29 : 5", "GetGift [button, disabled]");
        float first = Num(s[1], "CoinsValue: ");
        Assert.InRange(first, 20, 49);
        In(Run(play, "show\n")[0], "GiftCountdown: 00 : 29 : ", "GetGift [button, disabled]");
        // Thirty minutes later (the saved time of the next gift is past), the same draw: the second gift comes from the next row (30-59).
        File.WriteAllText(Path.Combine(play.DataPath, "WritableData", "FreeGiftUserData.json"), "{\"giftsCount\": 1, \"nextTimeStampReceivedFreeGift\": 1}");
        s = Run(play, "show\nclick GetGift\nshow\n", Seed(3));
        In(s[0], "GiftReady: FREE GIFT!");
        // Now the wait is 60 minutes, and a first gift of 27 coins would make this one 37.
        In(s[1], "GiftCountdown: 00 : 59 : 5", "CoinsValue: " + (first + 10));
    }

    [Fact]
    public void Job13_CoinsScreenDoubleAndTake()
    {
        var play = new Play();
        var s = Run(play, "click GetGift\nshow\nclick Double\nshow\nclick Take\nshow\nwait 2\nshow\n");
        float coins = Num(s[0], "CoinsValue: ");
        In(s[1], "[ad] rewarded video shown", "CoinsValue: " + 2 * coins);
        Out(s[1], "Double [button]");
        Out(s[2], "Coins Screen");
        // Right after Take the total is still counting up: for 25 coins doubled to 50 it lies
        // between 10 and 59, and two seconds later it is exactly 60.
        Assert.InRange(Num(s[2], "TotalCoins: "), 10, 9 + 2 * coins);
        In(s[3], "TotalCoins: " + (10 + 2 * coins));
        In(Run(play, "show\n")[0], "TotalCoins: " + (10 + 2 * coins));
    }

    [Fact]
    public void Job14_SpinUnlocksARandomLockedBall()
    {
        const string spin = "click Spin\nclick SpinNow\nwait 2\n";
        var play = new Play();
        // Starting with 10 coins, the first spin is 190 short of its 200; TestCoins brings the
        // total to 1000, and each spin takes 200.
        var s = Run(play, "show\n" + Panel("TestCoins") + "show\nclick Spin\nshow\nclick SpinNow\nwait 2\nshow\nclick SpinBack\nshow\n"
            + string.Concat(Enumerable.Repeat(spin + "click SpinBack\n", 3)) + spin + "show\nclick SpinPlay\nclick Dismiss\nshow\n");
        In(s[0], "CoinsToGo: 190 TO GO!", "Spin [button, disabled]");
        In(s[1], "SpinReady: SPIN FOR A NEW BALL!", "Spin [button]\n", "TotalCoins: 1000");
        In(s[2], "Spin Screen", "SpinCost: 200");
        In(s[3], "coins: 800", "SpinPlay [button]");
        Assert.InRange(Num(s[3], "SpinBallName: BALL "), 2, 6);
        In(s[4], "Home Screen", "NewBallNotice: NEW!", "TotalCoins: 800");
        // last is the ball from the fifth and final spin, and the game started from the spin
        // screen must use it.
        int last = (int)Num(s[5], "SpinBallName: BALL ");
        In(s[6], "stage: Playing", "ball: shown", ", Ball " + last + ",");
        // Five spins, each a ball still locked: all six balls are unlocked and the coins spent.
        In(Run(play, "click Balls\nshow\n")[0], "BallsUnlocked: Unlocked 6/6", "BallName: BALL " + last, "coins: 0");
    }

    [Fact]
    public void Job15_BallCollectionSwipeSelectAndBuy()
    {
        var play = new Play();
        // One swipe left reaches ball 2, which is locked; the store declines it, UnlockAllBalls
        // then opens every ball, and two swipes reach ball 3.
        var s = Run(play, "click Balls\nshow\nswipe left\nshow\nclick BallUnlock\nclick BallsBack\n" + Panel("UnlockAllBalls")
            + "click Balls\nswipe left\nswipe left\nshow\nclick BallSelect\nshow\nclick BallPlay\nclick Dismiss\nshow\n");
        In(s[0], "BallsUnlocked: Unlocked 1/6", "BallName: BALL 1", "BallPlay [button]");
        In(s[1], "BallName: BALL 2", "BallUnlock [button]", "BallPrice: $0.99");
        Out(s[1], "BallSelect [button]", "BallPlay [button]");
        // The declined purchase shows up in s[2] because a part holds all output after the
        // previous show, clicks included.
        In(s[2], "[store] purchase of ball_01 declined", "BallsUnlocked: Unlocked 6/6", "BallName: BALL 3", "BallSelect [button]");
        In(s[3], "BallPlay [button]");
        Out(s[3], "BallSelect [button]");
        In(s[4], "stage: Playing", ", Ball 3,");
        In(Run(play, "click Balls\nshow\n")[0], "BallName: BALL 3", "BallPlay [button]");
    }
}
