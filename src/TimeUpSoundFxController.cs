/*
 * Plays its sound when the stage turns to Freezing and stops it only on a direct return from
 * Freezing to Playing.
 */
using UnityEngine;

public class TimeUpSoundFxController : MonoBehaviour {
	[SerializeField] AudioSource audioSource;

	public void Start() {
	    Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
	}

	void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage) {
	    if (newStage == GameStages.Stage.Freezing) {
	        audioSource.Play();
	    }

	    if (newStage == GameStages.Stage.Playing && oldStage == GameStages.Stage.Freezing) {
	        audioSource.Stop();
	    }
	}
}
