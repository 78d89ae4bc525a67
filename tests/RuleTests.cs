// Rule tests (issue 4's three checks, issue 5 section 2): the branches, limits and error paths that the jobs rest on, through the example's commands, scene components and static calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;
using static Tools;

public class RuleTests
{
    const string Start = "click Play\nclick Dismiss\ntap\n", Quit = "focus off\nclick Quit\n", Over = "wait 10\n";
    const string Spin = "click Spin\nclick SpinNow\nwait 2\n", NoChance = "click SecondChanceNo\nwait 2\n";
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;


    // Runs the commands on the play's data folder; part n is what came out up to and including the (n+1)-th show (the last part: after the last show).
    static string[] Run(Play p, string commands, Action<Assembly, Assembly> setup = null)
    {
        p.Run(commands, setup);
        Assert.DoesNotContain("Exception", p.Output);
        return Parts(p.Output);
    }

    // A play whose data folder holds these saved player prefs ("Key=value" lines).
    static Play Saved(string prefs)
    {
        var p = new Play();
        File.WriteAllText(Path.Combine(p.DataPath, "playerprefs.txt"), prefs);
        return p;
    }

    static readonly Action<Assembly, Assembly> Paid = (engine, _) => engine.GetType("Billing.Store").GetField("paid", All).SetValue(null, true);


    static object Field(object o, string name) => o.GetType().GetField(name, All).GetValue(o);
    static object Invoke(object o, string name, params object[] args) => o.GetType().GetMethod(name, All).Invoke(o, args);

    static void Step(Play p, float seconds) { for (int i = 0; i < Math.Round(seconds * 60); i++) p.Call("UnityEngine.Host", "Step", 1f / 60); }


    // Issue 4.1: every dispatcher of the stage handler records when it fires; a lost focus, then Resume.
    [Fact]
    public void PauseThenResumeDispatchPausedThenResumed()
    {
        var p = Play.Fresh(Start);
        var fired = new List<string>();
        object handler = p.Find("GameStageChangeHandler");
        Type unityEvent = p.Engine.GetType("UnityEngine.Events.UnityEvent"), action = p.Engine.GetType("UnityEngine.Events.UnityAction");
        foreach (FieldInfo f in handler.GetType().GetFields(All).Where(f => f.FieldType.Name == "OrderedEventDispatcher"))
        {
            Action record = () => fired.Add(f.Name);
            object listener = Activator.CreateInstance(unityEvent);
            unityEvent.GetMethod("AddListener").Invoke(listener, new object[] { Delegate.CreateDelegate(action, record.Target, record.Method) });
            ((IList)Field(f.GetValue(handler), "listeners")).Add(listener);
        }
        dynamic popup = Obj(p, "Pause Popup");
        p.Call("UnityEngine.Host", "SetFocus", false);
        Step(p, 0.2f);
        Assert.Equal(new[] { "onGamePaused" }, fired);
        Assert.True(popup.activeSelf);
        Obj(p, "Resume").GetComponent(p.Engine.GetType("UnityEngine.UI.Button")).onClick.Invoke();
        Step(p, 0.2f);
        Assert.Equal(new[] { "onGamePaused", "onGameResumed" }, fired);
        Assert.False(popup.activeSelf);
    }

    // Issue 4.2: Arcade (quit), Practice, Arcade: both Arcade games and their baskets are counted, the Practice ones not.
    [Fact]
    public void ArcadeGameAfterAPracticeGameIsCounted()
    {
        var s = Run(new Play(), Start + "basket\n" + Quit + Panel("UnlockPractice") + "click Mode\nclick Mode\nclick Mode\nclick Play\nclick PracticeClose\ntap\nbasket\nbasket board\n"
            + Quit + "click Mode\n" + Start + "basket high\n" + Over + "click Home\nclick Statistics\nshow\n");
        In(s[0], "TotalGames: 2\n  TotalBaskets: 2\n  CleanShots: 1\n  OffBoard: 0\n  HighShots: 1\n");
    }

    // Issue 4.3, beside job 30's plain calls: the overloads with a context, zero alerts, a null target, the extension form, a kept instance destroyed.
    [Fact]
    public void FilledCallsLogDestroyAndKeepInstances()
    {
        var p = Play.Fresh("");
        Type engineObject = p.Engine.GetType("UnityEngine.Object"), gameObject = p.Engine.GetType("UnityEngine.GameObject");
        Type log = p.Scripts.GetType("FENRADEX.FHLog"), helper = p.Scripts.GetType("FENRADEX.DevTool.ObjectHelper");
        object context = Obj(p, "Ground");
        string printed = Printed(() =>
        {
            foreach (string level in new[] { "Log", "LogWarning", "LogError" })
                log.GetMethod(level, new[] { typeof(object), engineObject }).Invoke(null, new object[] { level, context });
            p.Call("FENRADEX.DevTool.IssueAlert", "Alert", 0, "never");
        });
        Assert.Equal("Log\nWarning: LogWarning\nError: LogError\n", printed);

        Generic(helper, "SafeDestroy", gameObject, new object[] { null });
        Generic(helper, "SafeDestroy", gameObject, context, Obj(p, "PauseTitle"));
        Step(p, 0.02f);
        Assert.DoesNotContain(Objects(p), o => o.name == "PauseTitle");
        Assert.Contains(Objects(p), o => o.name == "Ground");

        Type temporary = p.Scripts.GetType("FENRADEX.DevTool.TemporaryScriptableObject"), asset = p.Scripts.GetType("StatisticsManager");
        object first = Generic(temporary, "GetTemporaryScriptableObject", asset, "Temp");
        engineObject.GetMethod("DestroyImmediate").Invoke(null, new[] { first });
        dynamic second = Generic(temporary, "GetTemporaryScriptableObject", asset, "Temp");
        Assert.NotSame(first, second);
        Assert.Equal("Temp", (string)second.name);
        Assert.Same(second, Generic(temporary, "GetTemporaryScriptableObject", asset, "Temp"));
    }

    // Trick-shot priority, combo scoring, on fire from 5, a new best only over an old one and once a game, roll back on quit, nothing in Practice.
    [Fact]
    public void ScoreManagerRules()
    {
        var p = new Play();
        var s = Run(p, Start + "basket rim\nbasket high board\nbasket high board rim\nshow\nbasket\nbasket\nshow\nbasket\nshow\nbasket rim\nshow\nwait 6.1\nbasket board\nshow\n"
            + Over + NoChance + "show\nclick Home\nclick Play\ntap\n" + Rep("basket\n", 5) + Rep("basket rim\n", 3) + "show\nbasket rim\nshow\nbasket\nshow\n" + Quit + "show\n"
            + Panel("UnlockPractice") + "click Mode\nclick Mode\nclick Mode\nclick Play\nclick PracticeClose\ntap\nbasket\nbasket\nshow\n" + Quit + "click Mode\nshow\n");
        In(s[0], "TrickShotText: OFF THE BOARD", "ComboText: 2x COMBO", "score: 4\n");
        In(s[1], "score: 11\n", "combo: 4\n", "on fire: no");
        In(s[2], "ComboText: ON FIRE! 5x", "score: 16\n", "on fire: yes");
        In(s[3], "score: 17\n", "combo: 0\n", "on fire: no", "normal trail");
        In(s[4], "TrickShotText: BUZZER BEATER", "score: 18\n", "combo: 1\n");
        In(s[5], "GameOverBest: 18");
        Out(string.Concat(s.Take(7)), "NEW RECORD");
        In(s[6], "score: 18\n", "best: 18\n");
        In(s[7], "TrickShotText: NEW RECORD", "score: 19\n", "best: 19\n");
        In(s[8], "TrickShotText: CLEAN SHOT", "score: 20\n");
        In(s[9], "Home Screen", "BestScore: 18", "best: 18\n");
        In(s[10], "mode: Practice", "score: 3\n", "best: none");
        Out(s[10], "NEW RECORD");
        In(s[11], "BestScore: 18");

        object scores = p.Find("ScoreManager");
        var priority = new[] { (63, "BuzzBeater"), (55, "FastPace"), (23, "Upward"), (7, "OffBoard"), (5, "High"), (1, "Clean"), (0, "None") };
        foreach (var (flags, shot) in priority)
            Assert.Equal(shot, Invoke(scores, "GetFinalTrickShot", flags).ToString());
    }

    // A score only for a downward pass through the upper then the lower bar within 0.5 s (not lower first, not bouncing back up out of either bar, not rising from below), once per hoop, and none outside a game.
    [Fact]
    public void ScoreDetectorRules()
    {
        var p = new Play();
        var s = Run(p, "basket\nshow\n" + Start + "basket\nwait 1\n");
        In(s[0], "score: 0\n", "stage: NotInGame");
        Out(s[0], "[sound] Basket");

        dynamic scores = p.Find("ScoreManager");
        object hoop = Objects(p).Last(o => o.activeInHierarchy && o.name == "Hoop(Clone)");
        object detector = ((dynamic)hoop).GetComponent(p.Scripts.GetType("ScoreDetector"));
        Type direction = detector.GetType().GetNestedType("VerticalDirection");
        object up = Enum.Parse(direction, "Up"), down = Enum.Parse(direction, "Down");
        // U or L: the upper or lower bar; + or -: enter or exit; d or u: going down or up.
        void Pass(string moves) { foreach (string m in moves.Split(' ')) Invoke(detector, (m[1] == '+' ? "OnEnter" : "OnExit") + (m[0] == 'U' ? "UpperBar" : "LowerBar"), m[2] == 'd' ? down : up); }

        Pass("L+d L-d U+d U-d");
        Step(p, 0.6f);
        Pass("U+d U-u L+d L-d");
        Pass("U+d U-d L+d L-u");
        Pass("L+u L-u U+u U-d L+d L-d");
        Pass("U+d U-d");
        Step(p, 0.6f);
        Pass("L+d L-d");
        Assert.Equal(1, (int)scores.CurrentBaskets);
        Pass("U+d U-d");
        Step(p, 0.3f);
        Pass("L+d L-d");
        Assert.Equal(2, (int)scores.CurrentBaskets);
        Pass("U+d U-d L+d L-d");
        Assert.Equal(2, (int)scores.CurrentBaskets);
    }

    // The clock waits for the first basket; a freeze lasts at least 1 s; Time mode: no unfreeze, +15 s on a revive; no second chance under 5 points, under half the best, or without an ad.
    [Fact]
    public void GameClockRules()
    {
        var s = Run(new Play(), Start + "wait 10\nshow\n" + Rep("basket rim\n", 4) + "wait 6.1\nshow\nwait 1.5\nshow\nwait 1\nshow\n"
            + "click Home\nclick Mode\n" + Start + Rep("basket rim\n", 5) + "wait 61\nbasket\nshow\nwait 10\nclick SecondChanceYes\nshow\nbasket\nwait 70\n"
            + "click Home\nclick Mode\nclick Mode\nclick Mode\n" + Panel("TestScores") + "click Play\ntap\n" + Rep("basket\n", 3) + Over + "show\n");
        In(s[0], "stage: Playing", "countdown: 6.00");
        In(s[1], "stage: Freezing", "time scale: 0.50");
        In(s[2], "stage: Freezing");
        In(s[3], "Game Over Screen", "stage: NotInGame");
        Out(s[3], "Second Chance");
        In(s[4], "mode: Time", "TrickShotText: BUZZER BEATER", "stage: Freezing", "score: 6\n");
        In(s[5], "stage: Playing");
        Assert.InRange(Num(s[5], "countdown: "), 14, 15);
        In(s[6], "Game Over Screen", "mode: Arcade", "best: 150");
        Out(s[6], "Second Chance");

        Action<Assembly, Assembly> noAd = (engine, _) => engine.GetType("UnityEngine.Advertisements.Advertisement").GetField("ready", All).SetValue(null, false);
        s = Run(new Play(), Start + Rep("basket\n", 3) + Over + "show\n", noAd);
        In(s[0], "Game Over Screen", "score: 6\n");
        Out(s[0], "Second Chance");
    }

    // Interstitials: none after a first game, a refused second chance, a new best, or with the Arcade and Time bests under 10 (Wind's does not count); the unit then skips its first 2 chances and shows at every later one.
    [Fact]
    public void InterstitialAdsConditionsAndSkipCount()
    {
        const string game = "click Play\ntap\nbasket\n" + Over + "click Home\n";
        var p = Saved("HighScoreArcade=10\nUserChoseToRate=1\n");
        var s = Run(p, game + game + "click Play\ntap\n" + Rep("basket\n", 3) + Over + NoChance + "click Home\n"
            + "click Play\ntap\n" + Rep("basket\n", 4) + "basket rim\n" + Over + "click SecondChanceYes\nbasket\n" + Over + "wait 2\nclick Home\n"
            + game + "show\n" + game + "show\n" + game);
        Out(s[0], "[ad] interstitial");
        In(s[1], "[ad] interstitial shown");
        In(s[2], "[ad] interstitial shown");
        Assert.Equal(2, Regex.Matches(p.Output, "interstitial shown").Count);

        s = Run(Saved("HighScoreArcade=9\nHighScoreTime=9\nHighScoreWind=50\n"), Rep("click Play\nclick Dismiss\ntap\nbasket\n" + Over + "click Home\n", 5));
        Out(s[0], "[ad]");
    }

    // The rating is asked after a new best over an old one that meets the next threshold only (10, 30, 60), and never once rated.
    [Fact]
    public void AskRatingThresholds()
    {
        const string game = "click Play\ntap\n", end = Over + NoChance + "show\n", ask = "click Continue\n";
        var s = Run(new Play(), "click Play\nclick Dismiss\ntap\n" + Rep("basket\n", 4) + end + "click Home\n" + game + Rep("basket\n", 5) + end + ask + "click RateLater\nclick Home\n"
            + game + Rep("basket\n", 6) + end + "click Home\n" + game + Rep("basket\n", 8) + end + ask + "click RateYes\nwait 1\nclick Take\nclick Home\n" + game + Rep("basket\n", 11) + end);
        In(s[0], "GameOverBest: 10");
        In(s[1], "SpecialTitle: NEW BEST SCORE!", "score: 15\n");
        In(s[2], "[analytics] ShowRatingNonNative_0", "NewRecord: NEW RECORD", "score: 21\n");
        In(s[3], "SpecialTitle: NEW BEST SCORE!", "score: 36\n");
        In(s[4], "[analytics] ShowRatingNonNative_1", "NewRecord: NEW RECORD", "score: 66\n");
        foreach (int i in new[] { 0, 2, 4 })
            Out(s[i], "SpecialTitle");
    }

    // The gift count picks the gift's row (the same seed gives 10 more from the next row) and the next row's interval, the last row for every count past the list.
    [Fact]
    public void FreeGiftIntervalsFollowTheGiftCount()
    {
        var p = new Play();
        string data = Path.Combine(p.DataPath, "WritableData", "FreeGiftUserData.json");
        Directory.CreateDirectory(Path.GetDirectoryName(data));
        var gifts = new List<float>();
        foreach (int count in new[] { 2, 9 })
        {
            File.WriteAllText(data, "{\"giftsCount\": " + count + ", \"nextTimeStampReceivedFreeGift\": 1}");
            var s = Run(p, "show\nclick GetGift\nshow\nclick Take\n", Seed(1));
            In(s[0], "GiftReady: FREE GIFT!");
            In(s[1], "GiftCountdown: 01 : 59 : 5", "GetGift [button, disabled]");
            gifts.Add(Num(s[1], "CoinsValue: "));
            Assert.Contains("\"giftsCount\": " + (count + 1), File.ReadAllText(data));
        }
        Assert.InRange(gifts[0], 40, 69);
        Assert.Equal(gifts[0] + 10, gifts[1]);
    }

    // A bought ball is shown, not counted as new; a restore counts every ball as new without showing one; a store that is not ready fails at once; an unlisted product has no price.
    [Fact]
    public void PurchaserProductIdsAndFailurePaths()
    {
        var p = new Play();
        var s = Run(p, "click Balls\nswipe left\nswipe left\nswipe left\nclick BallUnlock\nshow\nclick SpinBack\nshow\nclick Restore\nshow\n", Paid);
        In(s[0], "[store] purchase of ball_03 paid", "Spin Screen", "SpinBallName: BALL 4");
        In(s[1], "Home Screen");
        Out(s[1], "NewBallNotice");
        In(s[2], "[store] restore returned", "Home Screen", "NewBallNotice: NEW!", "RemoveAdsText");
        Out(s[2], "Spin Screen", "Waiting Screen");

        dynamic purchaser = p.Find(p.Scripts.GetTypes().Single(t => t.Namespace == null && t.Name.EndsWith("Purchaser")).Name), store = p.Find("FMod.Purchaser"), waiting = Obj(p, "Waiting Screen");
        Assert.Throws<ArgumentException>(() => store.GetProductDisplayPrice("ball_06"));
        Assert.Null(purchaser.GetBallCostLabel(6));
        Assert.Equal("$0.99", purchaser.GetBallCostLabel(5));
        ((object)store).GetType().GetField("isStoreReady", All).SetValue(store, false);
        Assert.Throws<InvalidOperationException>(() => store.GetProductDisplayPrice("ball_05"));
        Assert.Null(purchaser.GetPracticeModeCostLabel());
        foreach (string call in new[] { "BuyRemoveAds", "BuyPracticeMode", "RestoreIAP" })
        {
            Assert.Equal("", Printed(() => Invoke(purchaser, call)));
            Assert.False(waiting.activeSelf);
        }
    }

    // A game's coins stay apart through a freeze and a revive and join the total once, at the end; the total is saved.
    [Fact]
    public void CoinsJoinTheTotalOnceAtTheGamesEnd()
    {
        var p = new Play();
        var s = Run(p, Start + "coin\n" + Rep("basket\n", 3) + "coin\n" + Over + "show\nclick SecondChanceYes\nbasket\ncoin\nshow\n" + Over + "wait 2\nshow\nclick Home\n" + Start + "show\n", Seed(5));
        In(s[0], "Second Chance Screen", "coins: 10 (this game 2)");
        In(s[1], "coins: 10 (this game 3)");
        In(s[2], "Game Over Screen", "coins: 13 (this game 0)");
        In(s[3], "stage: Playing", "coins: 13 (this game 0)");
        In(Run(p, "show\n")[0], "TotalCoins: 13");
    }

    // New balls add up over spins, SpinPlay takes one off, viewing the balls clears them, and a bought ball played never takes the count below 0.
    [Fact]
    public void BallsStateCounts()
    {
        var s = Run(new Play(), "click Balls\nswipe left\nclick BallUnlock\nclick SpinPlay\nclick Dismiss\n" + Quit + Panel("TestCoins") + Spin + "click SpinBack\nshow\n"
            + Spin + "click SpinPlay\nclick Dismiss\n" + Quit + "show\nclick Balls\nshow\nclick BallsBack\nshow\n", Paid);
        In(s[0], "NewBallNotice: NEW!");
        In(s[1], "Home Screen", "NewBallNotice: NEW!");
        In(s[2], "BallsUnlocked: Unlocked 4/6");
        In(s[3], "Home Screen");
        Out(s[3], "NewBallNotice");
    }

    // The reward bar, the notices and the balls scroller stop listening for unlocked balls once destroyed.
    [Fact]
    public void DestroyedControllersStopListeningForUnlocks()
    {
        var p = Play.Fresh("click Balls\nclick BallsBack\n");
        var controllers = new[] { "RewardController", "NewBallNotificationController", "NewBackgroundNotificationController", "BallScrollerController" }.Select(p.Find).ToList();
        controllers.ForEach(c => p.Call("UnityEngine.Object", "Destroy", c));
        Step(p, 0.1f);
        var listeners = ((Delegate)p.Static("SpinBallController", "OnUnlockedNewBall"))?.GetInvocationList() ?? new Delegate[0];
        Assert.DoesNotContain(listeners, l => controllers.Contains(l.Target));
    }

    // The backgrounds notice comes only when a new ball raises the number of available backgrounds (2 and 4 balls past the first), and is saved.
    [Fact]
    public void SpinNoticesANewBackgroundOnlyWhenOneUnlocks()
    {
        var p = new Play();
        var s = Run(p, Panel("TestCoins") + Rep(Spin + "click SpinBack\n", 2) + "click Backgrounds\nclick BackgroundsBack\n" + Spin + "click SpinBack\nshow\n" + Spin + "click SpinBack\nshow\n");
        Out(s[0], "NewBackgroundNotice");
        In(s[1], "NewBackgroundNotice: NEW!");
        s = Run(p, "show\nclick Backgrounds\nshow\n");
        In(s[0], "NewBackgroundNotice: NEW!");
        In(s[1], "BackgroundsUnlocked: Unlocked 3/3");
    }

    // A locked Wind or Practice selection falls back to Arcade, and the Arcade rules then decide the tutorial.
    [Fact]
    public void TutorialFallsBackToArcade()
    {
        const string playFromBalls = "click Balls\nclick BallPlay\nshow\n";
        var s = Run(new Play(), "click Mode\nclick Mode\n" + playFromBalls + "click Dismiss\n" + Quit + "click Mode\nclick Mode\nclick Mode\n" + playFromBalls
            + "click Dismiss\n" + Quit + Panel("AddScore") + "click Mode\nclick Mode\n" + playFromBalls);
        foreach (int i in new[] { 0, 1 })
        {
            In(s[i], "ArcadeTutorial: TAP TO BOUNCE", "mode: Arcade");
            Out(s[i], "WindTutorial", "PracticeTutorial");
        }
        In(s[2], "stage: Playing", "mode: Arcade");
        Out(s[2], "Tutorial");
    }

    [Fact]
    public void ToOrdinalEndings()
    {
        var p = Play.Fresh("");
        var expected = "0th 1st 2nd 3rd 4th 10th 11th 12th 13th 14th 21st 22nd 23rd 101st 111th 112th 113th 1002nd";
        Assert.Equal(expected, string.Join(" ", expected.Split(' ').Select(o => p.Call("FMod.IntegerExtensions", "ToOrdinal", int.Parse(Regex.Match(o, @"\d+").Value)))));
    }

    // Reading a missing first key adds an empty inner dictionary; the two-key check adds nothing.
    [Fact]
    public void MultiKeyDictionaryGrowsOnlyOnRead()
    {
        var p = Play.Fresh("");
        Type type = p.Scripts.GetType("MultiKeyDictionary`3").MakeGenericType(typeof(string), typeof(int), typeof(string));
        var map = (Dictionary<string, Dictionary<int, string>>)Activator.CreateInstance(type);
        Func<string, Dictionary<int, string>> read = key => (Dictionary<int, string>)type.GetProperty("Item", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).GetValue(map, new object[] { key });
        Func<string, int, bool> has = (a, b) => (bool)type.GetMethod("ContainsKey", new[] { typeof(string), typeof(int) }).Invoke(map, new object[] { a, b });
        Assert.False(has("a", 1));
        Assert.Empty(map);
        read("a")[1] = "one";
        Assert.True(has("a", 1));
        Assert.False(has("a", 2));
        Assert.Empty(read("b"));
        Assert.Equal(2, map.Count);
        Assert.Equal("one", read("a")[1]);
    }

    [Fact]
    public void IsChildOrSelfClimbsTheParents()
    {
        var p = Play.Fresh("");
        Func<string, string, bool> inside = (parent, test) => (bool)p.Call("FENRADEX.DevTool.ObjectHelper", "IsChildOrSelf",
            parent == null ? null : Obj(p, parent).transform, test == null ? null : Obj(p, test).transform);
        Assert.True(inside("Hoop", "Hoop"));
        Assert.True(inside("Hoop", "Board"));
        Assert.False(inside("Board", "Hoop"));
        Assert.False(inside("Rim", "Board"));
        Assert.False(inside("Ball", "Board"));
        Assert.False(inside("Hoop", null));
        Assert.False(inside(null, "Board"));
    }

    // Values over a grid (negative coordinates too) stay in [0, 1], spread over it, change smoothly (across cell edges too) and are 0.5 on the integer lattice.
    [Fact]
    public void NoiseStaysInItsRange()
    {
        var p = Play.Fresh("");
        float Noise(float x, float y, float z) => (float)p.Call("Util.Noise", "GetNoise", x, y, z);
        var values = new List<float>();
        for (float x = -20.3f; x < 20; x += 1.37f)
            for (float y = -3.1f; y < 3; y += 0.71f)
            {
                float v = Noise(x, y, x * 0.3f);
                values.Add(v);
                Assert.InRange(Math.Abs(Noise(x + 0.001f, y, x * 0.3f) - v), 0, 0.01);
            }
        for (int x = -5; x <= 5; x++)
            Assert.InRange(Math.Abs(Noise(x - 0.001f, 0.4f, 1.7f) - Noise(x + 0.001f, 0.4f, 1.7f)), 0, 0.01);
        Assert.InRange(values.Min(), 0, 0.3);
        Assert.InRange(values.Max(), 0.7, 1);
        Assert.Equal(0.5f, Noise(-7, 3, 250), 3);
    }
}
