/*
 * When the application loses focus during a game, pauses it and raises the pause-popup event,
 * unless no game is running, a pause is already underway, or the second-chance offer is showing.
 */
using UnityEngine;
using UnityEngine.Events;

public class PauseGameOnLostFocus : MonoBehaviour {
	[SerializeField] private bool workOnEditor;

	[SerializeField] private UnityEvent showPausePopupDelegate = new UnityEvent();

	private void OnApplicationFocus(bool focusStatus) {
		if (focusStatus == true) {
			return;
		}

		GameStages gameStages = Entry.Instance.gameStages;

		if (gameStages.CurrentStage == GameStages.Stage.NotInGame) {
			return;
		}

		if (gameStages.IsPausing) {
			return;
		}

		if (Entry.Instance.gameClock.IsShowingSecondChance) {
			return;
		}

		gameStages.PauseGame();
		showPausePopupDelegate.Invoke();
	}
}
