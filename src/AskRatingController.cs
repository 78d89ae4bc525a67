/*
 * Decides when to ask for a rating after a game and drives the screens that follow. TryShow
 * succeeds only for an unrated player on a new high score that meets the next untried entry in
 * highScoreCritera. It then saves the next index so each threshold is offered once, shows the
 * special game-over screen and, after a delay, tries the native review request. OnClickContinue
 * goes to the normal game-over screen if that request reported success, otherwise it opens the
 * free-coins popup. OnClickYesToRate marks the player rated, opens the store page and later grants
 * the coins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AskRatingController : MonoBehaviour
{
	[SerializeField]
	private GameObject askPopup;

	[SerializeField]
	private int freeCoins = 150;

	[SerializeField]
	private Text freeCoinsValueText;

	[SerializeField]
	private Button continueButton;

	[SerializeField]
	private float continueButtonDelay = 2;

	[SerializeField]
	private float nativeRatingRequestDelay = 1;

	[SerializeField]
	private float continueButtonRealTimeAdditionalDelay = 1;

	[SerializeField]
	private GameObject specialGameOverScreen;

	[SerializeField]
	private GameObject gameOverScreen;

	[SerializeField]
	private float getFreeCoinsDelay = 1;

	[Space]
	[SerializeField]
	private List<HighScoreCriterion> highScoreCritera = new List<HighScoreCriterion>();

	/// <summary>
	/// Index of the criterion that triggered the current prompt, used only to tag analytics events.
	/// </summary>
	private int showingThresholdId;

	/// <summary>
	/// Written by TryShowNativeRequest after nativeRatingRequestDelay, and read by
	/// ShowSpecialGameOverScreen and OnClickContinue.
	/// </summary>
	private bool showedNativeRequest;

    [Serializable]
    private struct HighScoreCriterion
    {
        [SerializeField]
        private int arcadeHighScore;

        [SerializeField]
        private int timeHighScore;

        [SerializeField]
        private int windHighScore;

        /// <summary>
        /// Compares the current score with this entry's bar for the active mode. Practice never
        /// qualifies, and a mode not listed throws.
        /// </summary>
        public bool IsCurrentScoreSatisfied()
        {
            var currentScore = Entry.Instance.scoreManager.CurrentScore;

            switch (Entry.Instance.gameModes.Mode)
            {
                case GameModes.GameMode.Time:
                    return currentScore >= timeHighScore;

                case GameModes.GameMode.Arcade:
                    return currentScore >= arcadeHighScore;

                case GameModes.GameMode.Wind:
                    return currentScore >= windHighScore;

                case GameModes.GameMode.Practice:
                    return false;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

	private const string RatedKey = "UserChoseToRate";

	private const string AskRatingHighScoreThresholdIdKey = "AskRatingHighScoreThresholdIdKey";

	private const string StoreUrl = "market://details?id=com.LANDADEX.BouncyBasket";

	/// <summary>
	/// Stored in PlayerPrefs as 1 or 0 and saved at once, so the choice survives a restart.
	/// </summary>
	private bool IsRated
	{
		get
		{
			return PlayerPrefs.GetInt(RatedKey, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(RatedKey, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public void OnClickYesToRate()
	{
		IsRated = true;
		Application.OpenURL(StoreUrl);
		StartCoroutine(ShowFreeCoinsPopup());
	}

	public void OnClickContinue()
	{
		if (showedNativeRequest)
		{
			specialGameOverScreen.SetActive(false);
			gameOverScreen.SetActive(true);
			FMod.Analytics.LogEvent("ShowRatingNative_" + showingThresholdId);
		}
		else
		{
			freeCoinsValueText.text = $"{freeCoins} for FREE!";
			askPopup.SetActive(true);
			FMod.Analytics.LogEvent("ShowRatingNonNative_" + showingThresholdId);
		}
	}

	public bool TryShow()
	{
		if (IsRated)
			return false;

		if (!Entry.Instance.scoreManager.IsCurrentlyNewHighScore)
			return false;

		var thresholdId = PlayerPrefs.GetInt(AskRatingHighScoreThresholdIdKey, 0);

		// Once every threshold is used, the stored index reaches the list count and no further
		// prompt appears; an empty list never prompts. Example: with three criteria and stored
		// index 1, a score meeting criterion 1 stores 2.
		if (thresholdId < highScoreCritera.Count)
		{
			var thresholdCriterion = highScoreCritera[thresholdId];

			if (thresholdCriterion.IsCurrentScoreSatisfied())
			{
				showingThresholdId = thresholdId;

				thresholdId++;
				
				PlayerPrefs.SetInt(AskRatingHighScoreThresholdIdKey, thresholdId);
				PlayerPrefs.Save();

				StartCoroutine(ShowSpecialGameOverScreen());
				StartCoroutine(TryShowNativeRequest());

				return true;
			}
		}

		return false;
	}

    private IEnumerator TryShowNativeRequest()
    {
        yield return new WaitForSeconds(nativeRatingRequestDelay);
        showedNativeRequest = NativeReviewRequest.RequestReview();
    }

	private IEnumerator ShowSpecialGameOverScreen()
	{
		specialGameOverScreen.SetActive(true);
		continueButton.gameObject.SetActive(false);

		yield return new WaitForSeconds(continueButtonDelay);

		// This extra wait uses real time, so it still elapses when timeScale is zero.
		if (showedNativeRequest)
			yield return new WaitForSecondsRealtime(continueButtonRealTimeAdditionalDelay);

		continueButton.gameObject.SetActive(true);
	}

	private IEnumerator ShowFreeCoinsPopup()
	{
		yield return new WaitForSeconds(getFreeCoinsDelay);

		Entry.Instance.getCoinsScreenController.Show(freeCoins, false, () =>
		{
			gameOverScreen.SetActive(true);
		});
        FMod.Analytics.LogEvent("AcceptRating_" + showingThresholdId);
	}
}
