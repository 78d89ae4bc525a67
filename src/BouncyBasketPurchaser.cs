/*
 * Connects in-app purchase buttons to the shared Purchaser and applies each completed product.
 * Every buy or restore shows the waiting screen, and every completion or failure hides it.
 * Completions are routed by product id to removing ads, unlocking practice mode or unlocking a
 * ball, whose ids come from a map built at Start. The isPurchasing flag is set only by the Buy
 * methods. It separates completions that follow a buy from those arriving otherwise, such as
 * through a restore, and only the former get the practice-mode cheer and the unlocked-ball
 * display.
 */
using UnityEngine;
using System.Collections.Generic;
using FMod;
using System;

public class BouncyBasketPurchaser : MonoBehaviour {

	private const string RemoveAdsItem = "remove_ads";
	private const string PracticeModeItem = "practice_mode";

	[SerializeField]
	private GameObject waitingScreen;
	[SerializeField]
	private UIAnimatedActivation removeAdsScreen;
	[SerializeField]
	private SpinBallController spinBallController;

	/// <summary>
	/// Maps each ball product id back to its ball index, with one entry per unlock state: indices 0
	/// up to that count minus one.
	/// </summary>
	private Dictionary<string, int> ballsIds = new Dictionary<string, int>();
	private bool isPurchasing;

	public void Start () {
		Purchaser.Instance.OnPurchaseFailedEvents += Instance_OnPurchaseFailedEvents;
		Purchaser.Instance.OnRestoreFailedEvent += Instance_OnRestoreFailedEvent;
		Purchaser.Instance.OnPurchaseCompleted += Instance_OnPurchaseCompleted;

		InitBallsIdsDictionary();
	}

	private void Instance_OnPurchaseCompleted(string productId) {
		waitingScreen.SetActive(false);

		switch(productId) {
			case RemoveAdsItem:
				RemoveAds();
				break;
			case PracticeModeItem:
				UnlockPracticeMode();
				break;
			default:
				// Ids that match neither fixed item nor a known ball are ignored, though the
				// waiting screen has already been hidden.
				if (ballsIds.ContainsKey(productId)) {
					UnlockBall(ballsIds[productId]);
				}
				break;
		}

		// Cleared only after the unlock methods ran, because they read it to choose their effects.
		isPurchasing = false;
	}

	private void UnlockPracticeMode() {
		PracticeModeAvailability.IsAvailable = true;

		if (isPurchasing) {
            ParticlesSystemRestarter.ForcePlayFromBegin(Entry.Instance.confetti);
			Entry.Instance.backgroundManager.CurrentBackgroundController.Cheer(true);
		}
	}

	/// <summary>
	/// Leaves isPurchasing untouched, since RestoreIAP never sets it.
	/// </summary>
	private void Instance_OnRestoreFailedEvent() {
		waitingScreen.SetActive(false);
	}

	private void Instance_OnPurchaseFailedEvents() {
		isPurchasing = false;
		waitingScreen.SetActive(false);
	}

	public void BuyRemoveAds() {
		waitingScreen.SetActive(true);
		isPurchasing = true;

		Purchaser.Instance.BuyProduct(RemoveAdsItem);
	}

	public void BuyBall(int ballId) {
		waitingScreen.SetActive(true);
		isPurchasing = true;

		Purchaser.Instance.BuyProduct(GetBallItemId(ballId));
	}

	public void BuyPracticeMode() {
		waitingScreen.SetActive(true);
		isPurchasing = true;

		Purchaser.Instance.BuyProduct(PracticeModeItem);
	}

	public void RestoreIAP() {
		waitingScreen.SetActive(true);
		Purchaser.Instance.RestorePurchases();
	}

	public string GetBallCostLabel(int ballId) {
		try {
			return Purchaser.Instance.GetProductDisplayPrice(GetBallItemId(ballId));
		} catch (Exception) {
			return null;
		}
	}

	public string GetPracticeModeCostLabel() {
		try {
			return Purchaser.Instance.GetProductDisplayPrice(PracticeModeItem);
		} catch (Exception) {
			return null;
		}
	}

	private string GetBallItemId(int ballId) {
		return "ball_" + IntToFixedString.ToFixedString(ballId);
	}

	private void InitBallsIdsDictionary() {
		var ballsCount = Entry.Instance.ballsManager.Data.UnlockStates.Count;

		this.ballsIds = new Dictionary<string, int>();
		for (int i = 0; i < ballsCount; i++) {
			this.ballsIds.Add(GetBallItemId(i), i);
		}
	}

	private void RemoveAds() {
		AdmobInterstitialController.EnableAds = false;
		ParticlesSystemRestarter.ForcePlayFromBegin(Entry.Instance.confetti);
		removeAdsScreen.SetGameObjectActive(true);
	}

	private void UnlockBall(int ballId) {
		SpinBallController.UnlockNewBall(0, ballId, !isPurchasing);
		if (isPurchasing && Entry.Instance.gameStages.CurrentStage == GameStages.Stage.NotInGame) {
			spinBallController.ShowUnlockedBall(ballId);
		}
	}
}
