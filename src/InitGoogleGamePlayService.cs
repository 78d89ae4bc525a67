/*
 * On Awake, initializes Google Play Games with a default configuration, turns its debug logging
 * off and activates it behind Unity's Social API.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
	

public class InitGoogleGamePlayService : MonoBehaviour {
		
	public void Awake () {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = false;
        PlayGamesPlatform.Activate();
    }
	
}
