/*
 * Drives the ball picker. It shows each ball item as locked or unlocked from the ball manager's
 * unlock states, animates the ball being viewed, and offers Unlock, Select or Play for it.
 * GetInitialData seeds the snap scroller with the saved ball, and OnChangeCurrentItem then reports
 * the viewed index. Buying goes through the purchaser, and the screen refreshes when
 * SpinBallController reports an unlocked ball, an event this object listens to from Start until it
 * is destroyed. Choosing a ball saves it and raises the static OnBallChanged.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class BallScrollerController : SnapScrollerController {
	public delegate void BallChangedHandler(int newBallId);
	public static event BallChangedHandler OnBallChanged;
	
	[SerializeField] List<GameObject> balls = new List<GameObject>();

	[Space]
	[SerializeField] Text ballsUnlockStatusText;
	[SerializeField] Text ballNameText;
	[SerializeField] GameObject unlockButton;
	[SerializeField] Text unlockCostText;
	[SerializeField] GameObject selectButton;
	[SerializeField] GameObject playButton;

	[Space]
	[SerializeField] UnityEngine.Events.UnityEvent selectItemSoundFxDelegate = new UnityEngine.Events.UnityEvent();

    /// <summary>
    /// The item animated as viewed. It is null until the first ShowBall, and the old one is
    /// switched off before a new one is switched on.
    /// </summary>
    BallItemView currentBallItemView;
    int viewingBallId;

	public void Start() {
	    SetBallItemLockStatus();
	    
        SpinBallController.OnUnlockedNewBall += SpinBallController_OnUnlockedNewBall;
	}

	public void OnDestroy() {
        SpinBallController.OnUnlockedNewBall -= SpinBallController_OnUnlockedNewBall;
	}

	void SpinBallController_OnUnlockedNewBall(int ballId) {
	    List<bool> states = Entry.Instance.ballsManager.Data.UnlockStates;
	    // Only the reported ball's item is updated, but the buttons are redrawn for the ball being
	    // viewed, which may be a different one.
	    balls[ballId].GetComponent<BallItemView>().SetLocked(!states[ballId]);

	    ShowBall(viewingBallId, setContextButtonOnly: false);
	    DisplayBallsUnlockStatus();
	}

	public void OnEnable() {
	  // Each time the screen opens it starts again from the saved ball.
	  viewingBallId = Entry.Instance.ballsManager.Data.CurrentBallId;
      ShowBall(viewingBallId, setContextButtonOnly: false);
      DisplayBallsUnlockStatus();
	}

	public override SnapScroller.InitialData GetInitialData() {
	    return new SnapScroller.InitialData {
	        itemsList = balls,
	        currentItemId = Entry.Instance.ballsManager.Data.CurrentBallId
	    };
	}
    
	public override void OnChangeCurrentItem(GameObject currentItemObject, int currentItemId) {
	  viewingBallId = currentItemId;
	  ShowBall(currentItemId, setContextButtonOnly: false);
	  
	  selectItemSoundFxDelegate.Invoke();
	}
	
	private void ShowBall(int ballId, bool setContextButtonOnly = false) {
	    // setContextButtonOnly skips moving the animated view; it is used when the viewed ball has
	    // not changed.
	    ballNameText.text = Entry.Instance.ballsInfo.GetName(ballId).ToUpper();
	    SetContextButton(ballId);
	    if (!setContextButtonOnly)
	        SetCurrentBallItemView(ballId);
	}

    private void SetCurrentBallItemView(int ballId) {
		if (currentBallItemView != null)
			currentBallItemView.SetView(false);

		currentBallItemView = balls[ballId].GetComponent<BallItemView>();
		currentBallItemView.SetView(true);
    }
	    
	private void SetContextButton(int ballId) {
        unlockButton.SetActive(false);
        selectButton.SetActive(false);
        playButton.SetActive(false);
        
        // For a locked ball, Unlock shows the purchaser's price label, or is disabled and reads
        // "Locked" when that label is null. An unlocked ball that is not current gets Select, and
        // the current ball gets Play.
        if (!Entry.Instance.ballsManager.Data.UnlockStates[ballId]) {
            unlockButton.SetActive(true);
            string bundleCost = Entry.Instance.bouncyBasketPurchaser.GetBallCostLabel(ballId);
            if (bundleCost != null) {
                unlockCostText.text = bundleCost;
                unlockButton.GetComponent<Button>().interactable = true;
            } else {
                unlockCostText.text = "Locked";
                unlockButton.GetComponent<Button>().interactable = false;
            }
        }
        else if (Entry.Instance.ballsManager.Data.CurrentBallId != ballId) {
            selectButton.SetActive(true);
        }
        else
	        playButton.SetActive(true);
	}

	public void SelectViewingBall() {
	  Entry.Instance.ballsManager.Data.CurrentBallId = viewingBallId;
	  Entry.Instance.ballsManager.SaveData();
	  // Only the buttons need redrawing here, turning Select into Play.
	  ShowBall(viewingBallId, setContextButtonOnly: true);

	  if (OnBallChanged != null)
	      OnBallChanged(viewingBallId);
	}

	public void UnlockViewingBall() {
	    // Only starts the purchase. Nothing on this screen is redrawn here; that happens in
	    // SpinBallController_OnUnlockedNewBall.
	    Entry.Instance.bouncyBasketPurchaser.BuyBall(viewingBallId);
	}

	private void DisplayBallsUnlockStatus() {
	    int unlockedCount = Entry.Instance.ballsManager.Data.AvailableCount;
	    int totalCount = Entry.Instance.ballsManager.Data.UnlockStates.Count;
	    // For example "Unlocked 3/12" with 3 available balls out of 12 unlock states.
	    ballsUnlockStatusText.text = string.Format("Unlocked {0}/{1}", unlockedCount, totalCount);
	}

	private void SetBallItemLockStatus() {
	    List<bool> states = Entry.Instance.ballsManager.Data.UnlockStates;
	    // UnlockStates needs at least as many entries as balls, since both are indexed by i.
	    for (int i = 0; i < balls.Count; i++)
	        balls[i].GetComponent<BallItemView>().SetLocked(!states[i]);
	}
}
