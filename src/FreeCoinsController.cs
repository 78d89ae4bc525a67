/*
 * Offers free coins for watching a rewarded ad. The bar shows on enable only when an ad is ready
 * and minInterval seconds have passed since the last reward, and a finished ad grants a random
 * amount through the coins screen.
 */
using UnityEngine;
using System;


public class FreeCoinsController : MonoBehaviour {

	[SerializeField]
	private GameObject freeCoinsBar;
	[SerializeField]
	private float minInterval = 120f;
	[SerializeField]
	private int minCoins = 20;
	[SerializeField]
	private int maxCoins = 50;

	/// <summary>
	/// The -999 start value lets the interval check pass from the start of play.
	/// </summary>
	private float lastTimeRecievedFreeCoins = -999f;

	public void OnEnable() {
		freeCoinsBar.SetActive(IsAvailable());
	}

	private bool IsAvailable() {
		if (!Entry.Instance.rewardAds.IsAvailable) {
			return false;
		}

		if (Time.time - lastTimeRecievedFreeCoins < this.minInterval) {
			return false;	
		}

		return true;
	}

	public void ShowAds() {
		Entry.Instance.rewardAds.Show(OnFinishedAds);
	}

	private void OnFinishedAds() {
		freeCoinsBar.SetActive(false);
		Entry.Instance.getCoinsScreenController.Show(UnityEngine.Random.Range(minCoins, maxCoins), false, null);
		lastTimeRecievedFreeCoins = Time.time;
	}
}
