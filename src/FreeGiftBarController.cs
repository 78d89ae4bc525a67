/*
 * Runs a timed free gift whose wait depends on how many gifts were taken. The next gift time is
 * stored as DateTime ticks in the persisted free gift data. DetermineNextTime loads it, or
 * schedules the first gift when none is stored, and Update compares it to the clock every frame to
 * show a countdown or the available state. GetGift pays for the current count, stores the count
 * plus one with the next time, then reloads that time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine.UI;

public class FreeGiftBarController : MonoBehaviour {
	private const string RegisteredLocalNotificationKey = "RegisteredLocalNotificationKey";

	[Serializable]
	private struct GiftInfo
	{
		public int intervalInMinutes;
		public int minValue;
		public int maxValue;
	}

	[SerializeField]
	private GameObject availableObject;
	[SerializeField]
	private GameObject unavailableObject;
	[SerializeField]
	private Text countDownText;
	[SerializeField]
	private Button getButton;
	[SerializeField]
	private GameObject askForLocalNotificationPopup;

	private DateTime nextTimeGift;

	[Space]
	[SerializeField]
	private int minGiftsCountToNotification = 3;

	[Space]
	[SerializeField]
	private List<GiftInfo> giftsInfo = new List<GiftInfo>();

	/// <summary>
	/// Stored in PlayerPrefs as 1 or 0 and saved at once on every set.
	/// </summary>
	private bool IsRegisteredLocalNotification {
		get {
			return PlayerPrefs.GetInt(RegisteredLocalNotificationKey, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt(RegisteredLocalNotificationKey, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	public void OnEnable() {
		DetermineNextTime();
	}

	public void Update() {
		var currentTime = DateTime.Now;

		if (nextTimeGift > currentTime) {
			ShowUnavailableUI(nextTimeGift - currentTime);
		}
		else {
			ShowAvailableUI();
		}
	}

	public void GetGift() {
		this.GetCurrentGiftCoins();
		this.IncreaseGiftUserData();
		this.DetermineNextTime();
	}

	private void ShowAvailableUI() {
		availableObject.SetActive(true);
		unavailableObject.SetActive(false);
		getButton.interactable = true;
	}

	private void ShowUnavailableUI(TimeSpan countDownTime) {
		availableObject.SetActive(false);
		unavailableObject.SetActive(true);
		getButton.interactable = false;
		countDownText.text = string.Format("{0:00} : {1:00} : {2:00}", countDownTime.Hours, countDownTime.Minutes, countDownTime.Seconds);
	}

	private void DetermineNextTime() {
		var data = Entry.Instance.freeGiftUserDataManager.Data;

		// A negative stamp, such as the data's -999 default, means no gift is scheduled, so the
		// first one is set giftsInfo[0].intervalInMinutes from now.
		if (data.NextTimeStampReceivedFreeGift < 0) {
			nextTimeGift = DateTime.Now + TimeSpan.FromMinutes(giftsInfo[0].intervalInMinutes);
			data.NextTimeStampReceivedFreeGift = nextTimeGift.Ticks;
			Entry.Instance.freeGiftUserDataManager.SaveData();
		}
		else {
			nextTimeGift = new DateTime(data.NextTimeStampReceivedFreeGift);
		}
	}

	private void IncreaseGiftUserData() {
		var nextGiftsCount = Entry.Instance.freeGiftUserDataManager.Data.GiftsCount + 1;

		// The wait uses the entry for the new count, so after taking gift 0 the wait before gift 1
		// comes from giftsInfo[1].
		var interval = GetGiftInfo(nextGiftsCount).intervalInMinutes;
		var nextDateTime = DateTime.Now + TimeSpan.FromMinutes(interval);

		Entry.Instance.freeGiftUserDataManager.Data.NextTimeStampReceivedFreeGift = nextDateTime.Ticks;
		Entry.Instance.freeGiftUserDataManager.Data.GiftsCount = nextGiftsCount;
		Entry.Instance.freeGiftUserDataManager.SaveData();
	}

	private void GetCurrentGiftCoins() {
		var currentGiftInfo = GetGiftInfo(Entry.Instance.freeGiftUserDataManager.Data.GiftsCount);
		var coinsToGive = UnityEngine.Random.Range(currentGiftInfo.minValue, currentGiftInfo.maxValue);
		// Random.Range with integers excludes its upper bound, so maxValue itself is never paid.
		Entry.Instance.getCoinsScreenController.Show(coinsToGive, hasDoubleButton: true, callback: OnTakenCoins);
	}

	private void OnTakenCoins() {
		var shouldRegisterLocalNotification = false;		
		if (shouldRegisterLocalNotification) {
			if (IsRegisteredLocalNotification) {
				ScheduleNotificationForNextGift();
			}
			else {
				StartCoroutine(RegisterLocalNotification());
			}
		}
	}

	private IEnumerator RegisterLocalNotification() {
		yield return null;
	}

	private GiftInfo GetGiftInfo(int giftCount) {
		// Counts past the end reuse the last entry: with three entries, count 5 clamps to index 2.
		// The list needs at least one entry.
		return this.giftsInfo[Mathf.Clamp(giftCount, 0, this.giftsInfo.Count - 1)];
	}

	private void ScheduleNotificationForNextGift() {
	}
}
