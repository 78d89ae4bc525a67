/*
 * Holds the game's stage, a separate pause flag, whether the last game ended through OverGame, and
 * a count of game starts. The public methods change stage through ChangeStage, which raises
 * OnStageChanged with the old and new stage. Pausing raises its own events and leaves the stage as
 * it is.
 */
using System;
using UnityEngine;

public class GameStages : MonoBehaviour
{
  public enum Stage
  {
    NotInGame,
    Playing,
    Freezing
  }

  public delegate void StageChangeHandler(Stage oldStage, Stage newStage);
  public event StageChangeHandler OnStageChanged;
  public event Action OnPausedGame;
  public event Action OnUnpausedGame;

  private Stage currentStage;
  private bool isPausing;
  private bool completedLastGame;
  private int gameStartCount;

  public Stage CurrentStage { get { return this.currentStage; } }
  public bool IsPausing { get { return this.isPausing; } }
  public bool CompletedLastGame { get { return this.completedLastGame; } }
  public int GameStartsCount { get { return this.gameStartCount; } private set { this.gameStartCount = value; } }

  private void ChangeStage(Stage newStage)
  {
    // A request for the current stage raises nothing, for example UnfreezeGame while already
    // Playing.
    if (newStage != this.currentStage)
    {
      Stage oldStage = this.currentStage;
      this.currentStage = newStage;
      if (this.OnStageChanged != null)
      {
        this.OnStageChanged(oldStage, newStage);
      }
    }
  }

  public void StartGame()
  {
    // Counter and flag change before the event fires, so handlers read the new values.
    this.gameStartCount++;
    this.completedLastGame = false;
    ChangeStage(Stage.Playing);
  }

  public void FreezeGame()
  {
    ChangeStage(Stage.Freezing);
  }

  public void UnfreezeGame()
  {
    ChangeStage(Stage.Playing);
  }

  public void OverGame()
  {
    this.completedLastGame = true;
    ChangeStage(Stage.NotInGame);
  }

  public void PauseGame()
  {
    this.isPausing = true;
    if (this.OnPausedGame != null)
    {
      this.OnPausedGame();
    }
  }

  public void UnpauseGame()
  {
    this.isPausing = false;
    if (this.OnUnpausedGame != null)
    {
      this.OnUnpausedGame();
    }
  }

  public void QuitGame()
  {
    this.isPausing = false;
    if (Entry.Instance.gameModes.Mode == GameModes.GameMode.Practice)
    {
      // A quit in Practice counts as completed. In other modes the flag keeps the false set by
      // StartGame.
      this.completedLastGame = true;
    }
    ChangeStage(Stage.NotInGame);
  }
}
