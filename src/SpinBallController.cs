/*
 * Runs the ball-unboxing screen. The initial state offers a spin at the current cost, and a spin
 * disables the buttons, plays the unboxing animation, waits, picks a random locked ball, pays for
 * and unlocks it, then reveals it with confetti and a sound event. isSpinned blocks further spins
 * until ShowSpinningScreen resets it. Play selects the revealed ball, lowers the new-ball count,
 * saves and starts the game. The static UnlockNewBall is the shared unlock path and raises
 * OnUnlockedNewBall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SpinBallController : MonoBehaviour {

	[SerializeField] private Button spinButton;
	[SerializeField] private Button backButton;
	[SerializeField] private Text spinCostText;
	[SerializeField] private GameObject playButton;

	[Space]
	[SerializeField] private GameObject ballBoxObject;
	[SerializeField] private GameObject unboxedBallBoxObject;
	[SerializeField] private Image ballImage;
	[SerializeField] private Text ballNameText;
	[SerializeField] private Animator unboxingAnimator;

	private int spinnedBallId;
	private bool isSpinned;

	[Space]
	[SerializeField] private float waitTime = 2.0f;

	[Space]
	[SerializeField] private UnityEvent startGameDelegate = new UnityEvent();
	[SerializeField] private UnityEvent soundFxDelegate = new UnityEvent();

	public delegate void UnlockedNewBallHandler(int ballId);
	public static event UnlockedNewBallHandler OnUnlockedNewBall;

	public void ShowSpinningScreen() {
		isSpinned = false;
		SetupInitalScreen();
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Reveals a ball that was unlocked elsewhere; setting isSpinned stops the spin button from
	/// triggering a second unlock.
	/// </summary>
	public void ShowUnlockedBall(int ballId) {
		isSpinned = true;
		spinnedBallId = ballId;
		ShowSpinnedBall();
		gameObject.SetActive(true);
	}

	private void SetupInitalScreen() {
		spinButton.gameObject.SetActive(true);
		spinCostText.text = Entry.Instance.ballsInfo.SpinCost.ToString();
		playButton.SetActive(false);

		spinButton.interactable = true;
		backButton.interactable = true;

		ballBoxObject.SetActive(true);
		unboxedBallBoxObject.SetActive(false);
	}

	public void OnClickSpin () {
		if (isSpinned == true) {
			return;
		}

		StartCoroutine(SpinNewBall());
	}

	public void OnClickPlay() {
		Entry.Instance.ballsManager.Data.CurrentBallId = spinnedBallId;
		Entry.Instance.ballsManager.Data.NewBallsCount--;
		Entry.Instance.ballsManager.SaveData();
		
		startGameDelegate.Invoke();
	}

	private IEnumerator SpinNewBall() {
		spinButton.interactable = false;
		backButton.interactable = false;

		// Set before the wait, so taps on spin during the animation are ignored by OnClickSpin.
		isSpinned = true;
		unboxingAnimator.SetBool("Unboxing", true);
		yield return new WaitForSeconds(waitTime);
		unboxingAnimator.SetBool("Unboxing", false);

		spinnedBallId = GetNewBallId();
		UnlockNewBall(Entry.Instance.ballsInfo.SpinCost, spinnedBallId, true);

		backButton.interactable = true;
		ShowSpinnedBall();
	}

	private int GetNewBallId() {
		// Get lockeds ids
		List<bool> unlockStates = Entry.Instance.ballsManager.Data.UnlockStates;
		List<int> lockedIds = new List<int>();

		// List indices are ball ids and a false entry marks a locked ball. The integer
		// Random.Range excludes its upper bound, so every locked id has an equal chance; for
		// example locked ids 1, 4 and 7 give a random index from 0 to 2.
		for (int i = 0; i < unlockStates.Count; i++) {
			if (unlockStates[i] == false) {
				lockedIds.Add(i);
			}
		}

		// Choose new id
		return lockedIds[Random.Range(0, lockedIds.Count)];
	}

	private void ShowSpinnedBall() {
		spinButton.gameObject.SetActive(false);
		playButton.SetActive(true);

		ballBoxObject.SetActive(false);
		unboxedBallBoxObject.SetActive(true);

		ballImage.sprite = Entry.Instance.ballsInfo.GetSprite(spinnedBallId);
		ballNameText.text = Entry.Instance.ballsInfo.GetName(spinnedBallId).ToUpper();

		Entry.Instance.confetti.ForcePlayFromBegin();

		soundFxDelegate.Invoke();
	}

	public static void UnlockNewBall(int cost, int ballId, bool increaseNewBalls) {
		// Pay for the ball
		int previousAvailableCount = Entry.Instance.backgroundManager.GetAvailableBackgroundsCount();

		Entry.Instance.coinsManager.SpendCoins(cost);
		Entry.Instance.ballsManager.Data.UnlockStates[ballId] = true;

		if (increaseNewBalls) {
			Entry.Instance.ballsManager.Data.NewBallsCount++;
		}

		// Saved once, after both the unlock and the optional NewBallsCount increment, so both
		// changes persist together.
		Entry.Instance.ballsManager.SaveData();

		int newAvailableCount = Entry.Instance.backgroundManager.GetAvailableBackgroundsCount();

		if (newAvailableCount > previousAvailableCount) {
			Entry.Instance.backgroundManager.IsNewBackgroundAvailable = true;
		}

		// Notify anyone who wants to listen
		if (OnUnlockedNewBall != null) {
			OnUnlockedNewBall(ballId);
		}
	}
}
