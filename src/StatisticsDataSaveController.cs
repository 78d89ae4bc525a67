/*
 * Saves the statistics asset each time the game stage becomes NotInGame, whatever the mode. It
 * subscribes in Start, so Entry.Instance must be ready by then.
 */
using UnityEngine;

public class StatisticsDataSaveController: MonoBehaviour{
    private void Start()
    {
        Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
    }

    private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage)
    {
        if (newStage == GameStages.Stage.NotInGame)
        {
            Entry.Instance.statisticsManager.SaveData();
        }
    }
}
