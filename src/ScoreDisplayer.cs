/*
 * Shows the current score in a text field and updates it on every score change. It can also
 * animate a count-up from zero over a set duration, and while that runs, change events are ignored
 * so they don't overwrite the counting text. Disabling the component stops the animation and
 * clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreDisplayer : MonoBehaviour {

	[SerializeField] private Text text;
	private ScoreManager scoreManager;
	public ScoreManager ScoreManager {
		get {
			// Avoid problems at awake order
			if (scoreManager == null) {
				scoreManager = Entry.Instance.scoreManager;
			}
			return scoreManager;
		}
	}

	private bool isCountingAnimation;
	[SerializeField] private int minCounting = 5;
	[SerializeField] private float countingDuration = 1.50f;

	public void Awake() {
		scoreManager = Entry.Instance.scoreManager;

		ScoreManager.OnCurrentScoreChanged += ScoreManager_OnCurrentScoreChanged;
	}

	public void OnDestroy () {
		ScoreManager.OnCurrentScoreChanged -= ScoreManager_OnCurrentScoreChanged;
	}

	private void ScoreManager_OnCurrentScoreChanged() {
		if (isCountingAnimation == false) {
			DisplayScore();
		}
	}

	private void OnEnable () {
		DisplayScore();
	}
	
	private void OnDisable () {
		StopAllCoroutines();
		isCountingAnimation = false;
	}

	private void DisplayScore() {
		text.text = ScoreManager.CurrentScore.ToString();
	}

	private IEnumerator CountAsync() {
		int fromValue = 0;
		isCountingAnimation = true;
		
		float t = 0.0f;

		while (t < countingDuration) {
			t += Time.deltaTime;

			// The cast truncates and Lerp clamps t above 1, so the final frame shows the full
			// score; for example a score of 40 halfway through shows 20.
			int currentValue = (int) Mathf.Lerp(fromValue, ScoreManager.CurrentScore, t / countingDuration);
			text.text = currentValue.ToString();
			yield return null;
		}

		isCountingAnimation = false;
	}

	public void PlayCountAnimation() {
		// Scores of minCounting or less, 5 by default, skip the animation and keep the directly
		// displayed value.
		if (ScoreManager.CurrentScore > minCounting) {
			StartCoroutine(CountAsync());
		}
	}
}
