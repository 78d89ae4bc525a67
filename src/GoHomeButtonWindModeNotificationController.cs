/*
 * Shows a home-button notification after the game in which Wind became unlocked. Availability is
 * sampled when a game starts and checked again when the game ends from Freezing. A new unlock
 * shows the object and logs an analytics event.
 */
using UnityEngine;

public class GoHomeButtonWindModeNotificationController : MonoBehaviour
{
  [SerializeField]
  private GameObject notificationObject;

  private bool isWindModeAvailableLastGame;
  public void Awake()
  {
    notificationObject.SetActive(false);
    if (Entry.Instance.gameModes.IsWindModeAvailable())
    {
      // Wind is already unlocked, so only this component is removed and the notification stays
      // hidden.
      DestroyImmediate(this);
      return;
    }
    Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
  }

  private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage)
  {
    // Only endings from Freezing count; a quit from Playing does not.
    if (newStage == GameStages.Stage.NotInGame && oldStage == GameStages.Stage.Freezing)
    {
      var notify = (!isWindModeAvailableLastGame && Entry.Instance.gameModes.IsWindModeAvailable());
      notificationObject.SetActive(notify);
      if (notify)
      {
        FMod.Analytics.LogEvent("UnlockedWindMode");
      }
    }
    else if (newStage == GameStages.Stage.Playing && oldStage == GameStages.Stage.NotInGame)
    {
      isWindModeAvailableLastGame = Entry.Instance.gameModes.IsWindModeAvailable();
      notificationObject.SetActive(false);
    }
  }
}
