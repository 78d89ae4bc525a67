/*
 * Runs the per-game countdown that ends a round, and the second-chance flow that can undo that
 * ending. A game started from NotInGame loads the countdown for the current mode. Any score during
 * a game makes the clock tick, and in Arcade and Wind a score also refills it and lifts a running
 * freeze. When Update sees the countdown at zero while Playing, Freeze moves the stage to Freezing
 * and waits for the ball to idle or for a time cap. FinishGame then either offers a rewarded
 * second chance or calls OverGame, and Revive restores time, respawns the ball and returns to
 * Playing.
 */
using System;
using System.Collections;
using FMod;
using UnityEngine;

public class GameClock : MonoBehaviour
{
  [Header("Second chance")]
  [SerializeField]
  private int minScoreToSecondChance;

  [SerializeField]
  private float minHighScoreRatioToSecondChance;

  private bool isShowingSecondChanceAds;
  private GameStages gameStages;
  private bool counting;
  /// <summary>
  /// Set by Revive and cleared only on a fresh start from NotInGame, so returning from Freezing
  /// within the same game never grants a second revive.
  /// </summary>
  private bool gotSecondChanceThisGame;
  /// <summary>
  /// Kept so that a score during the freeze can stop Freeze before it ends the game.
  /// </summary>
  private Coroutine gameFreezeCoroutine;
  private GameModes.GameMode currentGameMode;
  private bool scoredWhenFreezing;
  private bool ballIdled;

  [SerializeField]
  private float standardWidth = 5.625f;

  [SerializeField]
  private float arcadeModeStandardDuration = 6;

  [SerializeField]
  private float timeModeStandardDuration = 60;

  [SerializeField]
  private float windModeStandardDuration = 6;

  [SerializeField]
  private float freezeMaxDuration = 5;

  [SerializeField]
  private float freezeMinDuration = 1;

  [SerializeField]
  private float timeModeStandardSecondChanceSeconds = 15;

  /// <summary>
  /// Screen-scaled copies of the standard durations, overwritten by ComputeDurations in Awake.
  /// </summary>
  private float arcadeModeDuration = 6;
  private float timeModeDuration = 60;
  private float windModeDuration = 6;
  private float timeModeSecondChanceSeconds = 15;

  public float CurrentCountDown { get; private set; }
  public bool DeniedSecondChanceLastGame { get; private set; }

  /// <summary>
  /// 1 right after a refill, falling to 0 as the countdown runs out.
  /// </summary>
  public float CurrentArcadeModeRatio
  {
    get { return CurrentCountDown / this.arcadeModeDuration; }
  }

  public float CurrentWindModeRatio
  {
    get { return CurrentCountDown / this.windModeDuration; }
  }

  public float ArcadeModeDuration { get { return this.arcadeModeDuration; } }
  public float WindModeDuration { get { return this.windModeDuration; } }
  public float FreezeMaxDuration { get { return this.freezeMaxDuration; } }
  public float TimeModeDuration { get { return this.timeModeDuration; } }
  public bool IsShowingSecondChance
  {
    get { return this.isShowingSecondChanceAds; }
    private set { this.isShowingSecondChanceAds = value; }
  }

  public event Action OnRevived;


  public void Awake()
  {
    this.gameStages = Entry.Instance.gameStages;
    ScoreDetector.OnScore += ScoreDetector_OnScore;
    gameStages.OnStageChanged += GameStages_OnStageChanged;
    Entry.Instance.ballGameObject.GetComponent<BallIdleDetector>().OnBallIdled += GameClock_OnBallIdled;
    ComputeDurations();
  }

  private void GameClock_OnBallIdled()
  {
    this.ballIdled = true;
  }

  /// <summary>
  /// With ScreenWidth.Width 6.75 and standardWidth 5.625 the ratio is 1.2, so Arcade gets 7.2
  /// seconds and Time mode 72.
  /// </summary>
  private void ComputeDurations()
  {
    float ratio = ScreenWidth.Width / this.standardWidth;
    this.arcadeModeDuration = this.arcadeModeStandardDuration * ratio;
    this.windModeDuration = this.windModeStandardDuration * ratio;
    this.timeModeDuration = this.timeModeStandardDuration * ratio;
    this.timeModeSecondChanceSeconds = this.timeModeStandardSecondChanceSeconds * ratio;
  }

  private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage)
  {
    // Only a start from NotInGame resets per-game state; unfreezes and revives come from Freezing
    // and keep it.
    if (newStage == GameStages.Stage.Playing && oldStage == GameStages.Stage.NotInGame)
    {
      this.currentGameMode = Entry.Instance.gameModes.Mode;
      this.gotSecondChanceThisGame = false;
      this.DeniedSecondChanceLastGame = false;
      InitDuration();
    }
    if (newStage == GameStages.Stage.NotInGame)
    {
      this.counting = false;
    }
  }

  private void InitDuration()
  {
    switch (currentGameMode)
    {
      case GameModes.GameMode.Time:
        this.CurrentCountDown = this.TimeModeDuration;
        break;
      case GameModes.GameMode.Arcade:
        this.CurrentCountDown = this.ArcadeModeDuration;
        break;
      case GameModes.GameMode.Wind:
        this.CurrentCountDown = this.WindModeDuration;
        break;
      case GameModes.GameMode.Practice:
        // Practice never runs out: subtracting frame times from float.MaxValue leaves it far above
        // zero.
        this.CurrentCountDown = float.MaxValue;
        break;
      default:
        throw new NotImplementedException();
    }
  }

  private void ScoreDetector_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots)
  {
    if (this.gameStages.CurrentStage == GameStages.Stage.NotInGame)
    {
      return;
    }
    // Nothing ticks until the first score of a game, in every mode.
    this.counting = true;
    if (this.currentGameMode == GameModes.GameMode.Arcade 
      || this.currentGameMode == GameModes.GameMode.Wind)
    {
      ResetCountDown();
      // A score while Freezing rescues the round: the stage goes back to Playing and the pending
      // Freeze is stopped before it reaches FinishGame.
      if (this.gameStages.CurrentStage == GameStages.Stage.Freezing)
      {
        this.gameStages.UnfreezeGame();
        if (this.gameFreezeCoroutine != null)
        {
          StopCoroutine(this.gameFreezeCoroutine);
          this.gameFreezeCoroutine = null;
          this.scoredWhenFreezing = true;
        }
      }
    }
  }

  private void ResetCountDown()
  {
    // Any mode other than Arcade gets the Wind duration.
    this.CurrentCountDown = this.currentGameMode == GameModes.GameMode.Arcade ? this.ArcadeModeDuration : this.WindModeDuration;
  }

  public void Update()
  {
    if (this.counting)
    {
      // MoveTowards clamps at 0, so the countdown never goes negative.
      this.CurrentCountDown = Mathf.MoveTowards(this.CurrentCountDown, 0, Time.deltaTime);
    }

    // StartCoroutine runs Freeze up to its first yield at once, so FreezeGame changes the stage
    // within this frame and this check fails on later frames.
    if (this.gameStages.CurrentStage == GameStages.Stage.Playing && this.CurrentCountDown <= 0)
    {
      this.gameFreezeCoroutine = StartCoroutine(Freeze());
    }
  }

  public void AddTime(float amount)
  {
    this.CurrentCountDown += amount;
  }
  
  private IEnumerator Freeze()
  {
    // Clears the flags so that an idle or a score from before the freeze is not counted.
    this.ballIdled = false;
    this.counting = false;
    this.scoredWhenFreezing = false;
    this.gameStages.FreezeGame();
    {
      float t = 0;
      // Waits at most freezeMaxDuration, or leaves early once the ball has idled and
      // freezeMinDuration has passed. With 1 and 5, an idle at 0.4 s ends the wait at 1 s.
      while (t < this.freezeMaxDuration)
      {
        t += Time.deltaTime;
        if (this.ballIdled && t >= this.freezeMinDuration)
        {
          break;
        }
        yield return null;
      } 
    }
    if (!this.scoredWhenFreezing)
    {
      this.FinishGame();
    }
  }

  private void FinishGame()
  {
    // The freeze has run to its end, so the handle is dropped.
    this.gameFreezeCoroutine = null;
    if (IsSecondChanceAvailable())
    {
      ThrowSecondChance();
    }
    else
    {
      this.gameStages.OverGame();
    }
  }
  
  private bool IsSecondChanceAvailable()
  {
    if (this.gotSecondChanceThisGame)
    {
      return false;
    }

    if (!Entry.Instance.rewardAds.IsAvailable)
    {
      return false;
    }

    float thisGameScore = Entry.Instance.scoreManager.CurrentScore;
    if (thisGameScore < this.minScoreToSecondChance)
    {
      return false;
    }

    float highScore = Entry.Instance.scoreManager.CurrentGameModeHighScore();
    // Float division: a score of 80 against a high score of 100 gives 0.8. A high score of 0 with
    // a positive score gives infinity, which passes.
    if (thisGameScore / highScore < this.minHighScoreRatioToSecondChance)
    {
      return false;
    }

    return true;
  }

  private void ThrowSecondChance()
  {
    FMod.Analytics.LogEvent("SecondChance_Show");
    IsShowingSecondChance = true;
    // The stage stays Freezing while the screen is up, so Update does not start another Freeze.
    // The callback then revives or ends the game.
    Entry.Instance.secondChanceScreenController.Show(delegate(bool completedAds)
    {
      this.IsShowingSecondChance = false;
      if (completedAds)
      {
        FMod.Analytics.LogEvent("SecondChance_Accept");
        this.Revive();
      }
      else
      {
        this.DeniedSecondChanceLastGame = true;
        this.gameStages.OverGame();
      }
    });
  }

  private void Revive()
  {
    // Time mode gets extra seconds on top of the spent countdown, and other modes get a full
    // refill. Freeze left counting false, so the restored time waits for the next score.
    if (Entry.Instance.gameModes.Mode == GameModes.GameMode.Time)
    {
      Entry.Instance.gameClock.AddTime(this.timeModeSecondChanceSeconds);
    }
    else
    {
      ResetCountDown();
    }
    Entry.Instance.scoreManager.ResetComboCounter();
    var ballSpawner = Entry.Instance.ballGameObject.GetComponent<BallSpawner>();
    ballSpawner.ResetKinematicState();
    ballSpawner.Spawn();
    this.gameStages.UnfreezeGame();
    this.gotSecondChanceThisGame = true;
    if (OnRevived != null)
    {
      OnRevived();
    }
  }
}
