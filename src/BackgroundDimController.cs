/*
 * Hides the dimmer when the game stage becomes Playing and shows it again on NotInGame; other
 * stage changes leave it as is.
 */
using UnityEngine;

public class BackgroundDimController : MonoBehaviour {
	[SerializeField] UIAnimatedActivation dimmer;

	void Start() {
	    Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
	}

	void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage) {
	    if (newStage == GameStages.Stage.Playing)
	        dimmer.SetGameObjectActive(false);
	    
	    if (newStage == GameStages.Stage.NotInGame)
	        dimmer.SetGameObjectActive(true);
	}
}
