/*
 * Decides after a game whether to show an interstitial ad, raising showAdDelegate and returning
 * true only when it does.
 */
using UnityEngine;
using UnityEngine.Events;

public class InterstitialAdsController : MonoBehaviour {

	[SerializeField]
	private int minHighScore = 10;
	[SerializeField]
	private int minGamesCount = 2;

    [SerializeField]
    private UnityEvent showAdDelegate = new UnityEvent();

	public bool TryShow () {
		var scoreManager = Entry.Instance.scoreManager;

		if (Entry.Instance.gameStages.GameStartsCount < minGamesCount) {
			return false;
		}
		if (scoreManager.IsCurrentlyNewHighScore) {
			return false;
		}
		if (Entry.Instance.gameClock.DeniedSecondChanceLastGame) {
			return false;
		}

		// With minHighScore 10, arcade best 12 and time best 4 pass, since only the larger best
		// counts.
		if (Mathf.Max(scoreManager.HighScoreArcade, scoreManager.HighScoreTime) >= minHighScore) {
            this.showAdDelegate.Invoke();
			return true;
		}

		return false;
	}
}
