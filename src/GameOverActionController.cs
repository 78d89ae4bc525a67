/*
 * When a completed game returns to NotInGame, shows the rating prompt, and shows an interstitial
 * ad only when that prompt does not appear.
 */
using UnityEngine;

public class GameOverActionController : MonoBehaviour
{
  [SerializeField]
  private AskRatingController askRatingController;

  [SerializeField]
  private InterstitialAdsController interstitialAdsController;

  private void Start()
  {
    Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
  }

  private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage)
  {
    // CompletedLastGame excludes quits, except in Practice, where QuitGame sets it.
    if (newStage == GameStages.Stage.NotInGame && Entry.Instance.gameStages.CompletedLastGame)
    {
      if (!this.askRatingController.TryShow())
      {
        this.interstitialAdsController.TryShow();
      }
    }
  }
}
