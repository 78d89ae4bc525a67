/*
 * Turns GameStages transitions and pause events into inspector-configured dispatcher lists for
 * start, pause, resume, freeze, unfreeze, game over and quit. The list that fires depends on the
 * pair of stages. Playing from NotInGame is a start, Playing from Freezing is an unfreeze, and
 * NotInGame is a game over only for a completed non-Practice game.
 */
using FENRADEX.Core.Architecture;
using UnityEngine;
using UnityEngine.Events;

public class GameStageChangeHandler : MonoBehaviour
{
  [SerializeField]
  private OrderedEventDispatcher onGameStarted = new OrderedEventDispatcher();

  [SerializeField]
  private OrderedEventDispatcher onGamePaused = new OrderedEventDispatcher();

  [SerializeField]
  private OrderedEventDispatcher onGameResumed = new OrderedEventDispatcher();

  [SerializeField]
  private OrderedEventDispatcher onGameFreezed = new OrderedEventDispatcher();

  [SerializeField]
  private OrderedEventDispatcher onGameUnfreezed = new OrderedEventDispatcher();

  [SerializeField]
  private OrderedEventDispatcher onGameOver = new OrderedEventDispatcher();

  [SerializeField]
  private OrderedEventDispatcher onQuitGame = new OrderedEventDispatcher();

  public void Awake()
  {
    GameStages gameStages = Entry.Instance.gameStages;
    gameStages.OnStageChanged += GameStages_OnStageChanged;
    gameStages.OnPausedGame += GameStages_OnPausedGame;
    gameStages.OnUnpausedGame += GameStages_OnUnpausedGame;
  }

  public void OnDestroy()
  {
    // Any exception during unsubscription is swallowed so destruction proceeds.
    try
    {
      GameStages gameStages = Entry.Instance.gameStages;
      gameStages.OnStageChanged -= GameStages_OnStageChanged;
      gameStages.OnPausedGame -= GameStages_OnPausedGame;
      gameStages.OnUnpausedGame -= GameStages_OnUnpausedGame;
    }
    catch (System.Exception)
    { }
  }

  private void GameStages_OnUnpausedGame()
  {
    this.onGameResumed.Dispatch();
  }

  private void GameStages_OnPausedGame()
  {
    this.onGamePaused.Dispatch();
  }

  private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage)
  {
    switch (newStage)
    {
      case GameStages.Stage.NotInGame:
        // Practice always ends as a quit, even though QuitGame marks Practice games completed.
        if (Entry.Instance.gameStages.CompletedLastGame && Entry.Instance.gameModes.Mode != GameModes.GameMode.Practice)
        {
          onGameOver.Dispatch();
        }
        else
        {
          this.onQuitGame.Dispatch();
        }
        break;
      case GameStages.Stage.Playing:
        // Other transitions into Playing fire nothing.
        if (oldStage == GameStages.Stage.NotInGame)
        {
          this.onGameStarted.Dispatch();
        }
        else if (oldStage == GameStages.Stage.Freezing)
        {
          this.onGameUnfreezed.Dispatch();
        }
        break;
      case GameStages.Stage.Freezing:
        this.onGameFreezed.Dispatch();
        break;
      default:
        break;
    }
  }
}
