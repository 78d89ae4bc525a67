/*
 * Updates the statistics counters from score events and game-stage changes, and skips everything
 * in practice mode. The mode is captured when a game starts (NotInGame to Playing) and held until
 * the next start. Each basket adds to the total and to at most one trick-shot counter, and the
 * best combo rises only for combos above 1.
 */
using UnityEngine;

public class StatisticsLogger : MonoBehaviour{
    private StatisticsData statisticsData;
    private ScoreManager scoreManager;
    private GameModes.GameMode currentGameMode;
    private void Start()
    {
        statisticsData = Entry.Instance.statisticsManager.Data;
        scoreManager = Entry.Instance.scoreManager;
        Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
        scoreManager.OnScore += ScoreManager_OnScore;
    }

    private void ScoreManager_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData)
    {
        if (currentGameMode == GameModes.GameMode.Practice)
        {
            return;
        }
        
        statisticsData.TotalBaskets++;
        switch (finalTrickShot)
        {
            case TrickShot.Clean:
                statisticsData.CleanShots++;
                break;
            case TrickShot.OffBoard:
                statisticsData.OffBoard++;
                break;
            case TrickShot.High:
                statisticsData.HighShots++;
                break;
            case TrickShot.BuzzBeater:
                statisticsData.BuzzerBeaters++;
                break;
            case TrickShot.None:
            case TrickShot.Upward:
            case TrickShot.FastPace:
                break;
            default:
                // Any trick-shot value not listed above throws, so a new TrickShot needs a case
                // here.
                throw new System.NotImplementedException();
        }
        
        if (scoreManager.CurrentCombo > 1 && scoreManager.CurrentCombo>statisticsData.BestCombo)
        {
            statisticsData.BestCombo = scoreManager.CurrentCombo;
        }
    }

    private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage)
    {
        // The mode must be captured first, so the practice check below sees the mode of the game
        // that is starting, not the previous one.
        if (newStage == GameStages.Stage.Playing && oldStage==GameStages.Stage.NotInGame)
        {
            currentGameMode = Entry.Instance.gameModes.Mode;
        }

        if (currentGameMode == GameModes.GameMode.Practice)
        {
            return;
        }
        
        // When a practice game ends, the return above fires first, so nothing is saved for it.
        if (newStage == GameStages.Stage.NotInGame)
        {
            Entry.Instance.statisticsManager.SaveData();
        }
        
        if (newStage == GameStages.Stage.Playing && oldStage==GameStages.Stage.NotInGame)
        {
            // The game is counted when it starts, but the count is only saved at the next
            // NotInGame.
            statisticsData.TotalGames++;
        }
    }
}
