// The example's host: loads the scene, runs the frame loop at 60 frames per second of game time and plays the commands read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host is one static class: every command works on the shared state of Host and Scene, and
/// game time moves only through Frames, in whole steps of FrameTime.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each Host.Step advances by this fixed amount, so a wait given in seconds becomes a count of
    /// frames: "wait 0.5" is 0.5 / (1/60) = 30 frames.
    /// </summary>
    private const float FrameTime = 1f / 60f;
    /// <summary>
    /// This is compared with Time.frameCount, not with a count kept here. If the frame count reads
    /// 5 when a command other than show arrives, 7 more frames are stepped first; from 12 on,
    /// nothing is added.
    /// </summary>
    private const int StartupFrames = 12;
    /// <summary>
    /// Every press, tap and click uses this one pixel point. A swipe starts here and moves only
    /// along x.
    /// </summary>
    private static readonly Vector3 ScreenCenter = new Vector3(270, 480, 0);

    public static void Main()
    {
        Run(Console.In);
    }

    /// <summary>
    /// Taking a TextReader lets any text source drive the game, not only the console. The scene is
    /// loaded and stepped one frame before the first command is read. Lines are then played in
    /// order until ReadLine returns null, and Host.Quit runs only after that.
    /// </summary>
    public static void Run(TextReader input)
    {
        Host.LoadScene(Scene.Build, typeof(Entry));
        Frames(1);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // A null separator array splits on any white space, and empty entries are dropped, so
            // "  wait   1 " becomes the two words "wait" and "1".
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and comment lines are skipped before the echo, so they print nothing and
            // take no frames.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            // The echo is rebuilt from the words, so runs of white space in the input show as
            // single spaces.
            Console.WriteLine("> " + string.Join(" ", words));
            // The scene's start-up (the ball is shown for a few frames) is over before the first touch.
            if (words[0] != "show" && Time.frameCount < StartupFrames)
            {
                // Steps just enough frames to bring the frame count up to StartupFrames.
                Frames(StartupFrames - Time.frameCount);
            }
            // A missing argument (words[1] out of range) or an unparsable number prints an error,
            // and the next line is then read. Any other exception leaves Run before Host.Quit. For
            // example, "wait" alone prints "error: wait needs a number".
            try
            {
                Play(words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("error: " + words[0] + " needs a number");
            }
        }
        Host.Quit();
    }

    /// <summary>
    /// Commands that take no argument ignore extra words. A missing argument to swipe or focus
    /// becomes "", which their own checks reject.
    /// </summary>
    private static void Play(string[] words)
    {
        switch (words[0])
        {
            case "tap":
                Press(true, ScreenCenter);
                Press(false, ScreenCenter);
                break;
            case "click":
                // The remaining words are joined back with single spaces, so "click Play Again"
                // looks for a button named "Play Again".
                Click(string.Join(" ", words.Skip(1)));
                break;
            case "swipe":
                Swipe(words.Length > 1 ? words[1] : "");
                break;
            case "wait":
                // Seconds are rounded to the nearest whole frame: 0.01 s is 0.6 frames, so 1
                // frame. A negative value gives a negative count, and Frames then steps nothing.
                Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime));
                break;
            case "basket":
                Basket(words.Skip(1).ToList());
                break;
            case "coin":
                Coin();
                break;
            case "bounce":
                Bounce(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "focus":
                Focus(words.Length > 1 ? words[1] : "");
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("error: unknown command " + words[0]);
                break;
        }
    }

    // Game time passes; the floor keeps the ball from falling through it.
    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Step(FrameTime);
            Transform ball = Scene.ball.transform;
            // With the ground at y -4.5 and BallRadius 0.35 as Scene builds them, the floor is at
            // -4.15. The check runs after each step, so a ball that sinks below it is lifted back
            // within the same frame.
            float floor = Scene.ground.transform.position.y + Scene.BallRadius;
            if (ball.position.y < floor)
            {
                ball.position = new Vector3(ball.position.x, floor, ball.position.z);
                var body = Scene.ball.GetComponent<Rigidbody2D>();
                // Only a downward velocity is cleared, and then all of it, x included. An upward
                // velocity, as after a flap, is kept so the ball can still leave the floor.
                if (body.velocity.y < 0)
                {
                    body.velocity = Vector2.zero;
                }
            }
        }
    }

    // A finger on the screen (mouse button 0) for one frame.
    private static void Press(bool down, Vector3 position)
    {
        // The button state is set before the step, so the game sees it during that frame.
        Host.SetMouseButton(0, down, position);
        Frames(1);
    }

    private static void Click(string name)
    {
        // Several objects can share a name; only those that carry a Button count.
        List<Button> buttons = Host.AllGameObjects.Where(o => o.name == name).Select(o => o.GetComponent<Button>()).Where(b => b != null).ToList();
        if (buttons.Count == 0)
        {
            Console.WriteLine("error: no button " + name);
            return;
        }
        // An active match is preferred. If none is active, the first match is still taken, so the
        // reply can say the button is not on the screen rather than that no button exists.
        Button button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy) ?? buttons[0];
        if (!button.gameObject.activeInHierarchy)
        {
            Console.WriteLine(name + " is not on the screen");
            return;
        }
        if (!button.interactable)
        {
            Console.WriteLine(name + " is disabled");
            return;
        }
        // Down, then up on the button, which clicks it; then time for a screen to fade in or out.
        Press(true, ScreenCenter);
        // The release is set without a frame of its own. The click comes from invoking onClick
        // directly, not from where the pointer is; the 12 frames after it let the screens change.
        Host.SetMouseButton(0, false, ScreenCenter);
        button.onClick.Invoke();
        Frames(12);
    }

    private static void Swipe(string direction)
    {
        if (direction != "left" && direction != "right")
        {
            Console.WriteLine("error: swipe left or right");
            return;
        }
        // A drag of 120 pixels over 6 frames moves a scroller by one item; then it snaps.
        Vector3 position = ScreenCenter;
        // Timing: 1 frame down, then 6 frames of 20-pixel moves ending at x 150 (left) or 390
        // (right), then 1 frame up, then 30 frames to settle, 38 frames in all.
        Press(true, position);
        for (int i = 0; i < 6; i++)
        {
            position.x += direction == "left" ? -20 : 20;
            Press(true, position);
        }
        Press(false, position);
        Frames(30);
    }

    // The hoop that the ball is to go through: the newest one shown.
    private static GameObject CurrentHoop()
    {
        // Among active objects with a ScoreDetector, the last one in Host.AllGameObjects order
        // wins; the result is null when there is none.
        return Host.AllGameObjects.LastOrDefault(o => o.activeInHierarchy && o.GetComponent<ScoreDetector>() != null);
    }

    /// <summary>
    /// Depth-first search below root, not including root itself. Each child is checked by exact
    /// name before its own children, and the first match in child order is returned; the result is
    /// null if nothing matches.
    /// </summary>
    private static GameObject Part(GameObject root, string name)
    {
        for (int i = 0; i < root.transform.childCount; i++)
        {
            GameObject child = root.transform.GetChild(i).gameObject;
            GameObject found = child.name == name ? child : Part(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // What the physics reports when the ball falls through the current hoop: each bar it crosses, from the top.
    private static void Basket(List<string> touches)
    {
        // Every word is checked before anything moves, so one bad word leaves the scene untouched.
        string unknown = touches.FirstOrDefault(t => t != "rim" && t != "board" && t != "high");
        if (unknown != null)
        {
            Console.WriteLine("error: basket takes rim, board or high, not " + unknown);
            return;
        }
        GameObject hoop = CurrentHoop();
        var bars = new List<string>();
        // The bars go in a fixed top-to-bottom order whatever order the words came in, and
        // Contains makes a repeated word count once. Upper Bar and Lower Bar are always crossed.
        // "basket rim high" gives High Shot Bar, Rim Bar, Upper Bar, Lower Bar, one frame each.
        if (touches.Contains("high")) bars.Add("High Shot Bar");
        if (touches.Contains("board")) bars.Add("Board Bar");
        if (touches.Contains("rim")) bars.Add("Rim Bar");
        bars.Add("Upper Bar");
        bars.Add("Lower Bar");
        var body = Scene.ball.GetComponent<Rigidbody2D>();
        var collider = Scene.ball.GetComponent<Collider2D>();
        // The ball is set one unit above the hoop's position before the first bar.
        Scene.ball.transform.position = hoop.transform.position + new Vector3(0, 1, 0);
        foreach (string name in bars)
        {
            // The velocity is reset before every bar because the frame stepped after the previous
            // bar has applied gravity and the floor check to it.
            body.velocity = new Vector2(0, -5);
            GameObject bar = Part(hoop, name);
            Host.SendMessage(bar, "OnTriggerEnter2D", collider);
            Host.SendMessage(bar, "OnTriggerExit2D", collider);
            Frames(1);
        }
    }

    private static void Coin()
    {
        // Only an enter message is sent, followed by one frame.
        GameObject coin = Part(CurrentHoop(), "Coin");
        if (!coin.activeInHierarchy)
        {
            Console.WriteLine("no coin on the hoop");
            return;
        }
        Host.SendMessage(coin, "OnTriggerEnter2D", Scene.ball.GetComponent<Collider2D>());
        Frames(1);
    }

    private static void Bounce(float speed)
    {
        // The collision carries the ground's collider and a relative velocity of (0, speed), so
        // "bounce 8" reports an upward speed of 8 against the ground.
        var collision = new Collision2D(Scene.ground.GetComponent<Collider2D>(), new Vector2(0, speed));
        Host.SendMessage(Scene.ball, "OnCollisionEnter2D", collision);
        Frames(1);
    }

    private static void Focus(string state)
    {
        if (state != "on" && state != "off")
        {
            Console.WriteLine("error: focus on or off");
            return;
        }
        // The 12 frames that follow let the game respond to the focus change.
        Host.SetFocus(state == "on");
        Frames(12);
    }

    // The screen as text, then the game's state.
    private static void Show()
    {
        Console.WriteLine("== screen");
        Transform canvas = Scene.canvas.transform;
        // Only the canvas's direct children count as screens. Each active one is printed with its
        // described descendants indented below it.
        for (int i = 0; i < canvas.childCount; i++)
        {
            GameObject screen = canvas.GetChild(i).gameObject;
            if (screen.activeInHierarchy)
            {
                Console.WriteLine(screen.name);
                ShowChildren(screen.transform, 1);
            }
        }

        Entry entry = Entry.Instance;
        ScoreManager scores = entry.scoreManager;
        // In practice mode, best and countdown print "none".
        bool practice = entry.gameModes.Mode == GameModes.GameMode.Practice;
        Vector2 wind = Scene.ball.GetComponent<BallFlapper>().LeftWind;
        Vector3 camera = Camera.main.transform.position;
        Console.WriteLine("== state");
        Console.WriteLine("stage: " + entry.gameStages.CurrentStage + (entry.gameStages.IsPausing ? " (paused)" : ""));
        Console.WriteLine("mode: " + entry.gameModes.Mode);
        Console.WriteLine("score: " + scores.CurrentScore);
        Console.WriteLine("best: " + (practice ? "none" : scores.CurrentGameModeHighScore().ToString()));
        Console.WriteLine("combo: " + scores.CurrentCombo);
        Console.WriteLine("on fire: " + (scores.IsOnFire ? "yes" : "no"));
        Console.WriteLine("countdown: " + (practice ? "none" : Number(entry.gameClock.CurrentCountDown)));
        Console.WriteLine("coins: " + entry.coinsManager.TotalCoins + " (this game " + entry.coinsManager.CurrentGameCoins + ")");
        Console.WriteLine("time scale: " + Number(Time.timeScale));
        Console.WriteLine("wind: (" + Number(wind.x) + ", " + Number(wind.y) + ")");
        Console.WriteLine("ball: " + Ball());
        foreach (GameObject hoop in Host.AllGameObjects.Where(o => o.activeInHierarchy && o.GetComponent<ScoreDetector>() != null))
        {
            // CurrentHoop is recomputed for every hoop. The one it returns is labelled "hoop", and
            // every other active hoop "leaving hoop".
            Console.WriteLine((hoop == CurrentHoop() ? "hoop: " : "leaving hoop: ") + Hoop(hoop));
        }
        Console.WriteLine("background: " + entry.backgroundManager.CurrentBackgroundController.name);
        Console.WriteLine("camera: (" + Number(camera.x) + ", " + Number(camera.y) + ")");
        var music = LifeTimeMusic.Instance.GetComponent<AudioSource>();
        Console.WriteLine("music: " + (music.enabled ? "on, volume " + Number(music.volume) + ", pitch " + Number(music.pitch) : "off"));
        Console.WriteLine("confetti: " + (entry.confetti.gameObject.activeInHierarchy && entry.confetti.isPlaying ? "playing" : "none"));
    }

    private static string Ball()
    {
        Vector3 position = Scene.ball.transform.position;
        var sprite = Scene.ball.GetComponent<SpriteRenderer>();
        GameObject fireTrail = Part(Scene.ball, "Fire Trail");
        // The shadow is not under the ball, so it is found by name among all objects; First throws
        // if there is none.
        Transform shadow = Host.AllGameObjects.First(o => o.name == "Ball Shadow").transform;
        // Shown or hidden reads activeSelf, the ball's own flag. "tinted" means the sprite's green
        // channel is below 1, and the shadow's size is its localScale.x.
        return (Scene.ball.activeSelf ? "shown" : "hidden") + " at " + Point(position) + ", " + sprite.sprite.name
            + (fireTrail.activeSelf ? ", fire trail" : ", normal trail") + (sprite.color.g < 1 ? ", tinted" : "")
            + ", shadow at " + Point(shadow.position) + " size " + Number(shadow.localScale.x);
    }

    private static string Hoop(GameObject hoop)
    {
        GameObject coin = Part(hoop, "Coin");
        var net = Part(hoop, "Net").GetComponent<SpriteRenderer>();
        // A negative x scale means the hoop faces left. A net alpha below 1 prints "net burning".
        return (hoop.transform.localScale.x < 0 ? "left" : "right") + " at " + Point(hoop.transform.position)
            + (coin.activeSelf ? ", coin at " + Point(coin.transform.position) : ", no coin") + (net.color.a < 1 ? ", net burning" : "")
            + ", shadow at " + Point(Part(hoop, "Hoop Shadow").transform.position);
    }

    private static void ShowChildren(Transform parent, int depth)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject child = parent.GetChild(i).gameObject;
            // An inactive child is skipped together with its whole subtree.
            if (!child.activeInHierarchy)
            {
                continue;
            }
            string line = Describe(child);
            if (line != null)
            {
                Console.WriteLine(new string(' ', depth * 2) + line);
            }
            // Objects that describe to null print nothing and do not deepen the indent, so a Text
            // inside a plain container lines up at the container's level.
            ShowChildren(child.transform, line != null ? depth + 1 : depth);
        }
    }

    /// <summary>
    /// Button wins over Text, and Text over Image. An object with none of these gives null.
    /// </summary>
    private static string Describe(GameObject gameObject)
    {
        var button = gameObject.GetComponent<Button>();
        if (button != null)
        {
            return gameObject.name + (button.interactable ? " [button]" : " [button, disabled]");
        }
        var text = gameObject.GetComponent<Text>();
        if (text != null)
        {
            return gameObject.name + ": " + text.text;
        }
        var image = gameObject.GetComponent<Image>();
        if (image != null)
        {
            // The sprite name is shown only when it differs from the object's name.
            string sprite = image.sprite != null && image.sprite.name != gameObject.name ? " [" + image.sprite.name + "]" : "";
            // Fill is shown only below 0.995, so 0.996 reads as full and 0.5 prints " fill 0.50".
            return gameObject.name + sprite + (image.fillAmount < 0.995f ? " fill " + Number(image.fillAmount) : "");
        }
        return null;
    }

    private static string Point(Vector3 point)
    {
        return "(" + Number(point.x) + ", " + Number(point.y) + ")";
    }

    private static string Number(float value)
    {
        // Two decimals with the invariant culture keep the decimal point a dot whatever the
        // machine's culture: 0.6 prints "0.60".
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
