/*
 * Turns each scoring event into achievement progress. Start subscribes OnScore to the score
 * manager's OnScore event and caches the shared managers from Entry.Instance. OnScore ignores
 * Practice mode, counts one basket, reports the current score for Arcade or Wind while it is a new
 * high score, reports the combo once it ties or beats the stored best, and counts the final trick
 * shot type.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;
using EVROLIN;

public class AchievementReporter : MonoBehaviour {
    AchievementsManager achievementsManager;
    ScoreManager scoreManager;
    GameModes gameModes;
    StatisticsData statisticsData;

    void Start() {        
        Entry.Instance.scoreManager.OnScore += OnScore;
        scoreManager = Entry.Instance.scoreManager;
        achievementsManager = Entry.Instance.achievementsManager;
        gameModes = Entry.Instance.gameModes;
        statisticsData = Entry.Instance.statisticsManager.Data;
    }

    void OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot,
        bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData) {
        if(gameModes.Mode == GameModes.GameMode.Practice) return;

        achievementsManager.UpdateValue(QuestCriteria.Basket, 1);

        if(gameModes.Mode == GameModes.GameMode.Arcade && scoreManager.IsCurrentlyNewHighScore) 
            achievementsManager.UpdateValue(QuestCriteria.BestScoreArcade, scoreManager.CurrentScore);

        if (gameModes.Mode == GameModes.GameMode.Wind && scoreManager.IsCurrentlyNewHighScore)
            achievementsManager.UpdateValue(QuestCriteria.BestScoreWind, scoreManager.CurrentScore);

        // A combo of 1 is never reported. The >= lets a tie with the stored best still report, and
        // milestone progress in AchievementsManager keeps its maximum anyway.
        if(scoreManager.CurrentCombo > 1 && scoreManager.CurrentCombo >= statisticsData.BestCombo)
            achievementsManager.UpdateValue(QuestCriteria.BestCombo, scoreManager.CurrentCombo);
        
        // Other TrickShot values add no progress.
        switch(finalTrickShot) {
            case TrickShot.Clean:
                achievementsManager.UpdateValue(QuestCriteria.CleanShot, 1);
                break;
            case TrickShot.OffBoard:
                achievementsManager.UpdateValue(QuestCriteria.OffBoard, 1);
                break;
            case TrickShot.High:
                achievementsManager.UpdateValue(QuestCriteria.HighShot, 1);
                break;
            case TrickShot.BuzzBeater:
                achievementsManager.UpdateValue(QuestCriteria.BuzzBeater, 1);
                break;
        }
    }
}
