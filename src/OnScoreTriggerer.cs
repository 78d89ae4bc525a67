/*
 * Forwards every score event from the score manager to an inspector-configured dispatcher and
 * ignores all the score details; the subscription lasts from Start until the object is destroyed.
 */
using UnityEngine;
using UnityEngine.Events;
using FENRADEX.Core.Architecture;

public class OnScoreTriggerer : MonoBehaviour {
	[SerializeField] OrderedEventDispatcher onScore = new OrderedEventDispatcher();

	public void Start() {
		Entry.Instance.scoreManager.OnScore += ScoreManager_OnScore;
	}

	public void OnDestroy() {
		Entry.Instance.scoreManager.OnScore -= ScoreManager_OnScore;
	}

	private void ScoreManager_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData) {
		onScore.Dispatch();
	}
}
