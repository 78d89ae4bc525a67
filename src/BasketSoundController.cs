/*
 * Plays a basket sound on each score, the fire version while on fire, plus a great-shot sound when
 * the combo equals greatComboCount.
 */
using UnityEngine;

using EVROLIN;

public class BasketSoundController : MonoBehaviour {
	[SerializeField] AudioClip basketNormalSound;
	[SerializeField] AudioClip basketOnFireSound;
	[SerializeField] int greatComboCount = 3;
	[Space]
	[SerializeField] AudioClip greatShotSound;

	ScoreManager scoreManager;

	public void Start() {
		scoreManager = Entry.Instance.scoreManager;
		scoreManager.OnScore += ScoreManager_OnScore;
	}

	void ScoreManager_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData) {
		if (scoreManager.IsOnFire) {
			basketOnFireSound.PlayAsSoundFx();
		} else {
			basketNormalSound.PlayAsSoundFx();
		}

		// This is an exact match, so with 3 it plays on the third basket in a row and not on the
		// fourth.
		if (scoreManager.CurrentCombo == greatComboCount) {
			greatShotSound.PlayAsSoundFx();
		}
	}
}
