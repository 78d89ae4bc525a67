/*
 * Decides, each time its screen is enabled, whether to show a tutorial for the selected mode or to
 * start play at once. An unavailable Wind or Practice selection falls back to Arcade first. Arcade
 * and Time share one tutorial, gated by the better of their two high scores, and Wind has its own.
 * Practice shows its tutorial for a saved number of visits, then offers a wind choice. Showing a
 * tutorial calls timeScaleManager.ShowTutorial and sets BallFlapper.skipNextInput. Dismiss or
 * StartPracticeMode undo both and hand over to the play screen.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
	[SerializeField]
	private GameObject viewObject;
	[SerializeField]
	private GameObject arcadeAndTimeTutorial;
	[SerializeField]
	private GameObject windModeTutorial;
	[SerializeField]
	private GameObject practiceModeTutorial;
	[SerializeField]
	private GameObject practiceModeAskForWind;

	[Space]
	[SerializeField]
	private UIAnimatedActivation playScreen;
	
	/// <summary>
	/// PlayerPrefs key that counts how many times the Practice tutorial has been shown.
	/// </summary>
	private string PracticeModeCountKey = "PracticeModeCount";
	[SerializeField]
	private int practiceModeCountMax = 3;
	
	[Space]
	[SerializeField]
	private int minHighScoreForArcadeAndTime = 10;
	[SerializeField]
	private int minHighScoreForWindMode = 10;

	public void OnEnable()
	{
		var selectedMode = Entry.Instance.gameModes.Mode;

		if (selectedMode == GameModes.GameMode.Wind
			&& !Entry.Instance.gameModes.IsWindModeAvailable())
        {
            Entry.Instance.gameModes.Mode = GameModes.GameMode.Arcade;
        }

		if (selectedMode == GameModes.GameMode.Practice
			&& !PracticeModeAvailability.IsAvailable)
        {
            Entry.Instance.gameModes.Mode = GameModes.GameMode.Arcade;
        }

		var scoreManager = Entry.Instance.scoreManager;

        // Switches on the possibly corrected Mode, not on selectedMode, so a fallback to Arcade
        // gets the Arcade checks.
        switch (Entry.Instance.gameModes.Mode)
        {
            case GameModes.GameMode.Time:
            case GameModes.GameMode.Arcade:
				// Uses the higher of the two scores. With Time at 4 and Arcade at 12 against a
				// minimum of 10, the tutorial is skipped.
				if (Mathf.Max(scoreManager.HighScoreTime, scoreManager.HighScoreArcade) < minHighScoreForArcadeAndTime)
				{
					ShowCommonTutorial();
					ShowSubView(arcadeAndTimeTutorial);
				}
				else
				{
					StartGame();	
				}
                
                break;
            case GameModes.GameMode.Wind:
				if (scoreManager.HighScoreWind < minHighScoreForWindMode)
				{
					ShowCommonTutorial();
					ShowSubView(windModeTutorial);
				}
				else
				{
					StartGame();	
				}

                break;
            case GameModes.GameMode.Practice:
				ShowPracticeModeTutorial();
                
                break;
        }
	}

	/// <summary>
	/// Hides every sub-view first, so exactly one is visible.
	/// </summary>
	private void ShowSubView(GameObject gameObjectToShow)
	{
		arcadeAndTimeTutorial.SetActive(false);
		windModeTutorial.SetActive(false);
		practiceModeTutorial.SetActive(false);
		practiceModeAskForWind.SetActive(false);

		gameObjectToShow.SetActive(true);
	}

	/// <summary>
	/// Shows the play screen, fades this screen out through its own UIAnimatedActivation, then
	/// starts the game stages.
	/// </summary>
	private void StartGame()
	{
		playScreen.SetGameObjectActive(true);
		GetComponent<UIAnimatedActivation>().SetGameObjectActive(false);

		Entry.Instance.gameStages.StartGame();
	}

	private void ShowCommonTutorial()
	{
        Entry.Instance.timeScaleManager.ShowTutorial();

		viewObject.SetActive(true);
		
		BallFlapper.skipNextInput = true;
	}

	public void Dismiss()
	{
        Entry.Instance.timeScaleManager.DismissTutotial();

		StartGame();

		BallFlapper.skipNextInput = false;
	}

    /// <summary>
    /// Called after the Practice tutorial. The common tutorial is already showing, so only the
    /// sub-view changes when wind can be chosen.
    /// </summary>
    public void ClosePracticeModeTutorial()
    {
        if (Entry.Instance.gameModes.IsWindModeAvailable())
        {
            ShowSubView(practiceModeAskForWind);
        }
        else
        {
            StartPracticeMode(false);
        }
    }

    private void ShowPracticeModeTutorial()
	{
		int practiceModeCount = PlayerPrefs.GetInt(PracticeModeCountKey, 0);
		
		// With a maximum of 3, saved counts of 0, 1 and 2 show the tutorial and are raised to 1, 2
		// and 3. From then on the tutorial is skipped.
		if (practiceModeCount < practiceModeCountMax)
		{
			ShowCommonTutorial();
			ShowSubView(practiceModeTutorial);

			practiceModeCount++;
			
			PlayerPrefs.SetInt(PracticeModeCountKey, practiceModeCount);
			PlayerPrefs.Save();
		}
		else
		{
            if (Entry.Instance.gameModes.IsWindModeAvailable())
            {
				ShowCommonTutorial();
                ShowSubView(practiceModeAskForWind);
            }
            else
            {
                StartPracticeMode(false);
            }
		}
	}
	
	public void StartPracticeMode(bool withWind)
	{
        Entry.Instance.timeScaleManager.DismissTutotial();

		BallFlapper.practiceWithWind = withWind;
		StartGame();

		BallFlapper.skipNextInput = false;
	}
}
