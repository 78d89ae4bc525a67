/*
 * Tracks the current game's score, combo, on-fire state and basket count, and keeps per-mode high
 * scores in PlayerPrefs. Each detected basket passes through ScoreDetector_OnScore, which picks
 * the trick shot, updates the combo, adds points and raises a richer OnScore event. The records
 * are loaded lazily and raised in memory as soon as they are beaten. When the game returns to
 * NotInGame they are saved if the game was completed and rolled back to the starting value if not.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	private const string HighScoreArcadeKey = "HighScoreArcade";
	private const string HighScoreTimeKey = "HighScoreTime";
	private const string HighScoreWindKey = "HighScoreWind";

	[Header("Test")]
	[SerializeField] private int TEST_highScoreArcade;
	[SerializeField] private int TEST_highScoreTime;
	[SerializeField] private int TEST_highScoreWind;

	/// <summary>
	/// Set by LoadHighScores; the record getters load from PlayerPrefs on first access, so they
	/// work before any game has started.
	/// </summary>
	private bool isHighScoresLoaded;

	private int highScoreArcade;
	public int HighScoreArcade {
		get {
			if (isHighScoresLoaded == false) {
				LoadHighScores();
			}
			return highScoreArcade;
		}
	}

	private int highScoreTime;
	public int HighScoreTime {
		get {
			if (isHighScoresLoaded == false) {
				LoadHighScores();
			}
			return highScoreTime;
		}
	}

	private int highScoreWind;
	public int HighScoreWind {
		get {
			if (isHighScoresLoaded == false) {
				LoadHighScores();
			}
			return highScoreWind;
		}
	}

	private bool isCurrentlyNewHighScore;
	public bool IsCurrentlyNewHighScore {
		get {
			return isCurrentlyNewHighScore;
		}
	}

	[SerializeField] private int onFireCount = 5;
	private bool isOnFire;
	public bool IsOnFire {
		get {
			return isOnFire;
		}
	}

	private int currentScore;
	public int CurrentScore {
		get {
			return currentScore;
		}
		set {
			// Only a real change raises OnCurrentScoreChanged, so assigning the same value is
			// silent.
			if (value != currentScore) {
				currentScore = value;

				if (OnCurrentScoreChanged != null) {
					OnCurrentScoreChanged();
				}
			}
		}
	}

	private int currentCombo;
	public int CurrentCombo {
		get {
			return currentCombo;
		}
	}

	private int currentBasket;
	public int CurrentBaskets {
		get {
			return currentBasket;
		}
		private set {
			currentBasket = value;
		}
	}

	public delegate void ScoreHandler(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData);
	public event ScoreHandler OnScore;
	public event System.Action OnCurrentScoreChanged;
	
	/// <summary>
	/// The active mode's record captured in InitNewGame, used both as the rollback value and to
	/// tell a first-ever game from one that beats an earlier record.
	/// </summary>
	private int startGameHighScore;

	public void Awake() {
		Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
		ScoreDetector.OnScore += ScoreDetector_OnScore;
	}

	private void ScoreDetector_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots) {
		TrickShot finalTrickShot = GetFinalTrickShot(trickShots);

		// A trick shot extends the combo and a plain basket resets it; the points equal the combo
		// with a minimum of 1, so the fourth trick shot in a row scores 4 and a plain basket
		// scores 1.
		if (finalTrickShot == TrickShot.None) {	
			// That's not a trick shot
			currentCombo = 0;
		} else {	
			// It's a trick shot
			currentCombo++;
		}

		// Add score (or not if none of them!)
		bool newHighScoreBegin = AddScore(Mathf.Max(1, currentCombo));

		// Check if we were on fire and now are not, or viceversa.
		bool onFireBegin = (!isOnFire) && (currentCombo == onFireCount);
		// onFireBegin is true only on the basket where the combo reaches onFireCount exactly; with
		// 5, the fifth straight trick shot starts the fire, later ones keep isOnFire true without
		// a new begin, and a plain basket ends it.
		isOnFire = currentCombo >= onFireCount;

		CurrentBaskets++;

		// Play callback
		if (OnScore != null) {
			ScoreAdditionalData additionalData = default(ScoreAdditionalData);
			OnScore(scoreDetector, scoreType, trickShots, finalTrickShot, newHighScoreBegin, onFireBegin, additionalData);
		}
	}

	public bool AddScore(int amount) {
		// In Practice the record is int.MaxValue, so the comparison below never passes and
		// SetNewHighScore, which throws for that mode, is not reached.
		CurrentScore += amount;

		bool newHighScoreBegin = false;

		// Check if it's a new hs
		if (CurrentScore > CurrentGameModeHighScore()) {
			SetNewHighScore();

			// Reported once per game, the first time the starting record is beaten, and never when
			// that record was 0; for example with a record of 50 a score of 51 returns true and 52
			// returns false.
			if (startGameHighScore > 0 && (IsCurrentlyNewHighScore == false)) {
				newHighScoreBegin = true;
				isCurrentlyNewHighScore = true;
			}
		}

		return newHighScoreBegin;
	}

	private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage) { 
		// Only the NotInGame to Playing transition starts a new game, and other transitions into
		// Playing leave the score untouched.
		if (newStage == GameStages.Stage.Playing && oldStage == GameStages.Stage.NotInGame) {
			InitNewGame();
		}

		// Practice games never touch the records. A completed game saves the raised in-memory
		// record, and an unfinished one restores the value captured at the start.
		if (newStage == GameStages.Stage.NotInGame && Entry.Instance.gameModes.Mode != GameModes.GameMode.Practice) {
			if (Entry.Instance.gameStages.CompletedLastGame) {
				// Save score
				SaveHighScores();
			} else {
				// Rollback
				ReverseHighScore();
			}
		}
	}

	private TrickShot GetFinalTrickShot(int trickShots) {
		// Decide wich is the final trick shot of this score
		if ((trickShots & 8) > 0) {
			return TrickShot.BuzzBeater;

		} else if ((trickShots & 32) > 0) {
			return TrickShot.FastPace;

		} else if ((trickShots & 16) > 0) {
			return TrickShot.Upward;

		} else if ((trickShots & 2) > 0) {
			return TrickShot.OffBoard;

		} else if ((trickShots & 4) > 0) {
			return TrickShot.High;

		} else if ((trickShots & 1) > 0) {
			return TrickShot.Clean;

		} else {
			return TrickShot.None;
		}
	}

	private void InitNewGame() {
		if (isHighScoresLoaded == false) {
			LoadHighScores();
		}

		isCurrentlyNewHighScore = false;
		isOnFire = false;
		CurrentScore = 0;
		CurrentBaskets = 0;
		currentCombo = 0;

		startGameHighScore = CurrentGameModeHighScore();
	}

	private void LoadHighScores() {
		highScoreArcade = PlayerPrefs.GetInt(HighScoreArcadeKey, 0);
		highScoreTime = PlayerPrefs.GetInt(HighScoreTimeKey, 0);
		highScoreWind = PlayerPrefs.GetInt(HighScoreWindKey, 0);

		isHighScoresLoaded = true;
	}

	private void SaveHighScores() {
		PlayerPrefs.SetInt(HighScoreArcadeKey, highScoreArcade);
		PlayerPrefs.SetInt(HighScoreTimeKey, highScoreTime);
		PlayerPrefs.SetInt(HighScoreWindKey, highScoreWind);
		PlayerPrefs.Save();
	}

	public int CurrentGameModeHighScore() {
		switch (Entry.Instance.gameModes.Mode) {

			case GameModes.GameMode.Time:
				return HighScoreTime;

			case GameModes.GameMode.Arcade:
				return HighScoreArcade;

			case GameModes.GameMode.Wind:
				return HighScoreWind;

			case GameModes.GameMode.Practice:
				return int.MaxValue;

			default:
				throw new System.NotImplementedException();
		}
	}

	/// <summary>
	/// Clears the streak and the fire state without changing the score, so the next trick shot
	/// scores 1.
	/// </summary>
	public void ResetComboCounter() {
		currentCombo = 0;
		isOnFire = false;
	}

	private void SetNewHighScore() {
		switch (Entry.Instance.gameModes.Mode) {

			case GameModes.GameMode.Time:
				highScoreTime = CurrentScore;
				break;

			case GameModes.GameMode.Arcade:
				highScoreArcade = CurrentScore;
				break;

			case GameModes.GameMode.Wind:
				highScoreWind = CurrentScore;
				break;

			default:
				throw new System.NotImplementedException();
		}
	}

	private void ReverseHighScore() {
		switch (Entry.Instance.gameModes.Mode) {

			case GameModes.GameMode.Time:
				highScoreTime = startGameHighScore;
				break;

			case GameModes.GameMode.Arcade:
				highScoreArcade = startGameHighScore;
				break;

			case GameModes.GameMode.Wind:
				highScoreWind = startGameHighScore;
				break;

			default:
				throw new System.NotImplementedException();
		}
	}

	/// <summary>
	/// Context-menu action that overwrites the in-memory records with the inspector test values and
	/// saves them straight to PlayerPrefs.
	/// </summary>
	[ContextMenu("SetTestData")]
	public void SetTestData() {
		highScoreArcade = TEST_highScoreArcade;
		highScoreTime = TEST_highScoreTime;
		highScoreWind = TEST_highScoreWind;
		SaveHighScores();
	}
}
