/*
 * Drives the background picker. It works out which backgrounds are unlocked from the available
 * ball count, marks each thumbnail locked or not, and shows the name, unlock condition and
 * matching button for the background being viewed. The snap scroller asks GetInitialData for the
 * item list and start index, then calls OnChangeCurrentItem as the user swipes.
 * SelectViewingBackground stores and saves the chosen id, switches the live background, plays a
 * cheer and raises OnBackgroundChanged. unlockStates is rebuilt on each OnEnable and must exist
 * before ShowBackground or the thumbnail pass index into it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class BackgroundScrollerController : SnapScrollerController {
	public delegate void BackgroundChangedHandler(int newBackgroundId);
	/// <summary>
	/// Static, so subscribers get the chosen id from any instance; it is raised only after the
	/// selection has been saved and shown.
	/// </summary>
	public static event BackgroundChangedHandler OnBackgroundChanged;
	
	/// <summary>
	/// Thumbnail i is locked from unlockStates[i], so this list must not be longer than the
	/// manager's BackgroundsCount.
	/// </summary>
	[SerializeField] List<GameObject> backgroundsThumnails = new List<GameObject>();
	
	[Space]
	[SerializeField] Text unlockStatusText;
	[SerializeField] Text nameText;
	[SerializeField] Text unlockConditionText;
	[SerializeField] GameObject selectButton;
	[SerializeField] GameObject playButton;

	[Space]
	[SerializeField] UnityEngine.Events.UnityEvent selectItemSoundFxDelegate = new UnityEngine.Events.UnityEvent();

	int viewingBackgroundId;
	List<bool> unlockStates;
	int unlockedCount;
	
    public void OnEnable() {
        // Each time the screen opens it starts again from the saved background, dropping whatever
        // was viewed before.
        viewingBackgroundId = Entry.Instance.backgroundsStates.Data.CurrentBackgroundId;
        CalculateUnlockStates();
        ShowUnlockStatusText();
        ShowBackground(viewingBackgroundId);
        SetBackgroundItemUnlockState();
    }

    public override SnapScroller.InitialData GetInitialData() {
        return new SnapScroller.InitialData {
	        itemsList = backgroundsThumnails,
	        currentItemId = Entry.Instance.backgroundsStates.Data.CurrentBackgroundId
	    };
    }
	
	public override void OnChangeCurrentItem(GameObject currentItemObject, int currentItemId) {
	  viewingBackgroundId = currentItemId;
	  ShowBackground(viewingBackgroundId);
	  
	  selectItemSoundFxDelegate.Invoke();
	}
	
	public void SelectViewingBackground() {
	  // The id must be written first, because ShowCurrentBackground and
	  // CurrentBackgroundController both read the saved id.
	  Entry.Instance.backgroundsStates.Data.CurrentBackgroundId = viewingBackgroundId;
	  Entry.Instance.backgroundsStates.SaveData();
	  Entry.Instance.backgroundManager.ShowCurrentBackground();
	  // Run again so the buttons switch to Play, now that the viewed background is the current
	  // one.
	  ShowBackground(viewingBackgroundId);
	  Entry.Instance.backgroundManager.CurrentBackgroundController.Cheer(soundFx: true);
	  
	  if (OnBackgroundChanged != null)
	      OnBackgroundChanged(viewingBackgroundId);
	}
	
	private void ShowBackground(int id) {
	    BackgroundsManager bm = Entry.Instance.backgroundManager;
	    nameText.text = bm.GetBackgroundName(id).ToUpper();
	    
        playButton.SetActive(false);
        selectButton.SetActive(false);
        unlockConditionText.gameObject.SetActive(false);
        
        // A locked background shows a disabled Select plus its condition, an unlocked one that is
        // not current gets an enabled Select, and the current one shows Play.
        if (!unlockStates[id]) {
            selectButton.SetActive(true);
            selectButton.GetComponent<Button>().interactable = false;
            ShowUnlockCondition(id);
        }
        else if (Entry.Instance.backgroundsStates.Data.CurrentBackgroundId != id) {
            selectButton.SetActive(true);
            selectButton.GetComponent<Button>().interactable = true;
        }
        else
	        playButton.SetActive(true);
	}
	
	private void CalculateUnlockStates() {
	    // A background unlocks when requiredBalls is at most one less than the available ball
	    // count; e.g. AvailableCount 4 gives 3, so requiredBalls 3 is unlocked and 4 is not.
	    int ballCount = Entry.Instance.ballsManager.Data.AvailableCount - 1;
	    unlockStates = new List<bool>();
	    BackgroundsManager bm = Entry.Instance.backgroundManager;
	    unlockedCount = 0;
	    for (int i = 0; i < bm.BackgroundsCount; i++) {
	        bool unlocked = bm.GetRequiredBalls(i) <= ballCount;
	        if (unlocked)
	            unlockedCount++;
	        unlockStates.Add(unlocked);
	   }
	}
	
	private void ShowUnlockStatusText() {
	    // For example "Unlocked 2/5" when two of five backgrounds pass the rule.
	    unlockStatusText.text = string.Format("Unlocked {0}/{1}", unlockedCount, unlockStates.Count);
	}
	
	private void ShowUnlockCondition(int id) {
	    unlockConditionText.gameObject.SetActive(true);
	    int requiredBallCount = Entry.Instance.backgroundManager.GetRequiredBalls(id);
        // Adds one to match the rule in CalculateUnlockStates: requiredBalls 3 reads as 4 balls,
        // the first AvailableCount for which 3 <= AvailableCount - 1 holds.
        unlockConditionText.text = string.Format("Unlock <B>{0}</B> balls to play", requiredBallCount + 1);
	}
	
	private void SetBackgroundItemUnlockState() {
        for (int i = 0; i < backgroundsThumnails.Count; i++) {
            // Also depends on unlockStates, so it must run after CalculateUnlockStates.
            backgroundsThumnails[i].GetComponent<ItemLocker>().SetLocked(!unlockStates[i]);
        }
	}
}
