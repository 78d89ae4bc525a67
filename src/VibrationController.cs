/*
 * Vibrates the device when play reaches the Freezing stage, and on every score while the score
 * manager reports being on fire, not only when the fire begins. Both paths go through
 * VibratorManager, so the saved setting can silence them.
 */
using UnityEngine;

public class VibrationController : MonoBehaviour
{
	ScoreManager scoreManager;
	
	private void Start()
	{
		scoreManager = Entry.Instance.scoreManager;
		
		Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
		Entry.Instance.scoreManager.OnScore += ScoreManager_OnScore;
	}

	private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage)
	{
		if (newStage == GameStages.Stage.Freezing)
		{
			VibratorManager.TryVibrating();
		}
	}

	private void ScoreManager_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData)
	{
		if (scoreManager.IsOnFire)
		{
			VibratorManager.TryVibrating();
		}
	}
}
