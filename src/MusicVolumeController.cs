/*
 * Sets the background music to playingVolume only while in the Playing stage and not paused, and
 * to normalVolume otherwise. It applies this once in Start and again after every stage change,
 * pause and unpause.
 */
using UnityEngine;

public class MusicVolumeController : MonoBehaviour {
	[SerializeField] float normalVolume;
	[SerializeField] float playingVolume;
    
    GameStages gameStages;
    
    public void Start() {
       gameStages = Entry.Instance.gameStages;
       SetVolume();
       gameStages.OnStageChanged += GameStages_OnStageChanged;
       gameStages.OnPausedGame += GameStages_OnPausedGame;
       gameStages.OnUnpausedGame += GameStages_OnUnpausedGame;
	}
	
	void GameStages_OnUnpausedGame() {
	    SetVolume();
	}

	void GameStages_OnPausedGame() {
	    SetVolume();
	}

	void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage) {
	    SetVolume();
	}
	
	private void SetVolume() {
	    float bgmVolume = normalVolume;
	    if (!gameStages.IsPausing && gameStages.CurrentStage == GameStages.Stage.Playing) {
	        bgmVolume = playingVolume;
	    } else {
	        bgmVolume = normalVolume;
	    }
	    LifeTimeMusic.Instance.SetVolume(bgmVolume);
	}
}
