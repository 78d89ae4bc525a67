/*
 * Holds the configured backgrounds, each with a name, a controller and a required ball count, and
 * keeps only the saved current one active. It answers name, requirement and unlock-count queries
 * by index and keeps a new-background flag in PlayerPrefs. The current background is looked up by
 * the saved background id, so that id must be a valid index into backgroundsInfo.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class BackgroundsManager : MonoBehaviour {
    [Serializable]
    private struct BackgroundInfo {
        public string name;
        public BackgroundController controller;
        public int requiredBalls;
    }

    private const string NewBackgrounAvailableKey = "NewBackgroundAvailable";

    [SerializeField] List<BackgroundInfo> backgroundsInfo = new List<BackgroundInfo>();

    public int BackgroundsCount {
        get { return backgroundsInfo.Count; }
    }

    public bool IsNewBackgroundAvailable {
        // Stored as 1 or 0. A missing key reads as false, and each set is written to disk at once.
        get { return PlayerPrefs.GetInt(NewBackgrounAvailableKey, 0) == 1; }
        set {
            PlayerPrefs.SetInt(NewBackgrounAvailableKey, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public BackgroundController CurrentBackgroundController {
        get {
            return backgroundsInfo[Entry.Instance.backgroundsStates.Data.CurrentBackgroundId].controller;
        }
    }


    public void Start() {
	    ShowCurrentBackground();
    }
    
    public void ShowCurrentBackground() {
	    // Everything is switched off first and then the current controller is switched on, so the
	    // previous background is hidden after a switch.
	    foreach (BackgroundInfo bi in backgroundsInfo)
	        bi.controller.gameObject.SetActive(false);
	        
	    CurrentBackgroundController.gameObject.SetActive(true);
    }

	public string GetBackgroundName(int backgroundId) {
	    return backgroundsInfo[backgroundId].name;
	}
	
	public int GetRequiredBalls(int backgroundId) {
	    return backgroundsInfo[backgroundId].requiredBalls;
	}
	
	public int GetAvailableBackgroundsCount() {
	    int availableCount = 0;
        // Same rule as the background picker: unlocked when requiredBalls <= AvailableCount - 1;
        // e.g. 5 available balls unlock requirements 0 through 4.
        int ballCount = Entry.Instance.ballsManager.Data.AvailableCount - 1;
	    foreach (BackgroundInfo bi in backgroundsInfo) {
	        bool unlocked = bi.requiredBalls <= ballCount;
	        if (unlocked)
	            availableCount++;
	    }
	    return availableCount;
	}
}
