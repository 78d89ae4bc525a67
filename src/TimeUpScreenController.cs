/*
 * Shows the time-up view while the game is in the Freezing stage and hides it on NotInGame or
 * Playing. Any score also hides it, so a score reported during the freeze clears the view while
 * the stage is still Freezing.
 */
using UnityEngine;

public class TimeUpScreenController : MonoBehaviour{
    [SerializeField]
    private GameObject viewObject;

    private void Start()
    {
        viewObject.SetActive(false);
        Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
        Entry.Instance.scoreManager.OnScore += ScoreManager_OnScore;
    }

    private void ScoreManager_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData)
    {
        viewObject.SetActive(false);
    }

    private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage)
    {
        switch (newStage)
        {
            case GameStages.Stage.NotInGame:
            case GameStages.Stage.Playing:
                viewObject.SetActive(false);
                break;
            
            case GameStages.Stage.Freezing:
                viewObject.SetActive(true);
                break;
            
            
            default:
                break;
        }
    }
}
