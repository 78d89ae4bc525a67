/*
 * Fills in the game-over panel each time it is enabled. A new high score shows the record text and
 * share button, and any other result shows the best score. If a special game-over screen is
 * active, the panel hides itself and marks that it will come after that screen, which suppresses
 * confetti, cheering and the cine animation. Those effects and the score count animation run once
 * per game start, checked against GameStartsCount.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverNewRecordController : MonoBehaviour
{
  [SerializeField]
  private GameObject newRecordText;

  [SerializeField]
  private GameObject shareScoreButton;

  [SerializeField]
  private GameObject specialGameOverScreen;

  [SerializeField]
  private GameObject bestScoreObject;

  [SerializeField]
  private ScoreDisplayer scoreDisplayer;

  [Header("Cine")]

  [SerializeField]
  private GameObject cineObject;

  [SerializeField]
  private Image ballCineImage;

  private bool showAfterSpecialGameOverScreen;

  /// <summary>
  /// Sentinel below any start count, so the first Show always plays the effects.
  /// </summary>
  private int lastGameCount = -99;

  public void OnEnable()
  {
    if (this.specialGameOverScreen.activeInHierarchy)
    {
      this.showAfterSpecialGameOverScreen = true;
      this.gameObject.SetActive(false);
    }
    else
    {
      this.Show();
      // Cleared only after Show, so the flag still suppresses effects during the Show that follows
      // a special screen.
      this.showAfterSpecialGameOverScreen = false;
    }
  }

  private void Show()
  {
    bool newHighScore = Entry.Instance.scoreManager.IsCurrentlyNewHighScore;
    this.newRecordText.SetActive(newHighScore);
    this.shareScoreButton.SetActive(newHighScore);
    this.bestScoreObject.SetActive(!newHighScore);

    int gameStartCount = Entry.Instance.gameStages.GameStartsCount;
    // Re-enabling the panel within the same game only refreshes the toggles.
    if (lastGameCount != gameStartCount)
    {
      if (!this.showAfterSpecialGameOverScreen && newHighScore)
      {
        ParticlesSystemRestarter.ForcePlayFromBegin(Entry.Instance.confetti);
        Entry.Instance.backgroundManager.CurrentBackgroundController.Cheer(true);
      }

      if (!newHighScore && !this.showAfterSpecialGameOverScreen)
      {
        PlayCineAnimation();
      }

      scoreDisplayer.PlayCountAnimation();
      lastGameCount = gameStartCount;
    }
  }

  private void PlayCineAnimation()
  {
    int ballId = Entry.Instance.ballsManager.Data.CurrentBallId;
    Sprite ball = Entry.Instance.ballsInfo.GetSprite(ballId);
    ballCineImage.sprite = ball;
    cineObject.SetActive(true);
  }
}
