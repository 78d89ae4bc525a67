/*
 * Posts the player's best scores to four leaderboards whenever play returns to the not-in-game
 * stage after a completed game. Only Android and iPhone report, through Unity's Social API; other
 * platforms just log.
 */
using UnityEngine;
using FMod;

public class LeaderboardReporter : MonoBehaviour {

	[SerializeField]
	private MString arcadeLeaderboardId;
	[SerializeField]
	private MString timeLeaderboardId;
	[SerializeField]
	private MString windLeaderboardId;
	[SerializeField]
	private MString comboLeaderboardId;

	public void Start() {
		Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
	}

	void GameStages_OnStageChanged (GameStages.Stage oldStage, GameStages.Stage newStage) {
		if (newStage == GameStages.Stage.NotInGame && Entry.Instance.gameStages.CompletedLastGame) {
			switch (Application.platform) {
				case RuntimePlatform.Android:
				case RuntimePlatform.IPhonePlayer:
					Report();
					break;
				default:
					Debug.Log("Current platform is not supported reporting score to leaderboard");
					break;
			}
		}
	}

	private void Report() {
		var scoreManager = Entry.Instance.scoreManager;
		// Stored best scores are sent rather than the last game's score, and the result callbacks
		// are null.
		Social.ReportScore(scoreManager.HighScoreArcade, arcadeLeaderboardId, null);
		Social.ReportScore(scoreManager.HighScoreTime, timeLeaderboardId, null);
		Social.ReportScore(scoreManager.HighScoreWind, windLeaderboardId, null);
		Social.ReportScore(Entry.Instance.statisticsManager.Data.BestCombo, comboLeaderboardId, null);
	}
}
