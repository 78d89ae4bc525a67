/*
 * Sets Time.timeScale from game-stage events, pauses and the tutorial. Pause stores the current
 * scale and sets it to 0, and unpause restores it. NotInGame resets the scale to 1, Freezing slows
 * it to freezeScale, and Playing returns it to 1 only when coming from Freezing. It subscribes in
 * Awake, so Entry.Instance must already be set.
 */
using UnityEngine;

public class TimeScaleManager : MonoBehaviour{
    private float timeScaleBeforePause;
    [SerializeField]
    private float freezeScale = 0.5f;

    public void Awake()
    {
        Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
        Entry.Instance.gameStages.OnPausedGame += GameStages_OnPausedGame;
        Entry.Instance.gameStages.OnUnpausedGame += GameStages_OnUnpausedGame;
    }

    public void ShowTutorial()
    {
        Time.timeScale = 0;
    }

    public void DismissTutotial()
    {
        Time.timeScale = 1;
    }

    private void GameStages_OnUnpausedGame()
    {
        Time.timeScale = timeScaleBeforePause;
    }

    private void GameStages_OnPausedGame()
    {
        // Storing the scale keeps slow motion across a pause, e.g. pausing while freezing saves
        // 0.5 and unpausing restores 0.5.
        timeScaleBeforePause = Time.timeScale;
        Time.timeScale = 0;
    }

    private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage)
    {
        switch (newStage)
        {
            case GameStages.Stage.NotInGame:
                Time.timeScale = 1;
                break;
            case GameStages.Stage.Playing:
                if (oldStage == GameStages.Stage.Freezing)
                {
                    Time.timeScale = 1;
                }
                break;
            case GameStages.Stage.Freezing:
                Time.timeScale = freezeScale;
                break;
            default:
                break;
        }
    }
}
