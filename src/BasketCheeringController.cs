/*
 * Makes the current background's crowd cheer on every score. Cheer gets true when the shot ended
 * in a trick shot or began a new high score. The background controller is fetched when play starts
 * from NotInGame, so that stage change must come before the first score.
 */
using UnityEngine;

public class BasketCheeringController : MonoBehaviour {

    private ScoreManager scoreManager;
    private BackgroundController backgroundController;

    private void Start() {

        scoreManager = Entry.Instance.scoreManager;

        Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
        scoreManager.OnScore += ScoreManager_OnScore;

    }

    private void ScoreManager_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData) {

        // Any trick shot, or a new high score, passes true.
        backgroundController.Cheer(finalTrickShot != TrickShot.None || newHighScoreBegin);

    }

    private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage) {

        if (newStage == GameStages.Stage.Playing && oldStage == GameStages.Stage.NotInGame) {

            // Re-fetched on every round start, so a background changed between rounds is picked
            // up.
            backgroundController = Entry.Instance.backgroundManager.CurrentBackgroundController;

        }

    }


}
