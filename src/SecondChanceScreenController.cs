/*
 * Shows the second-chance screen and stores a callback; Yes plays a rewarded ad and reports true
 * only once the ad is finished, while No hides the screen and reports false.
 */
using UnityEngine;

public class SecondChanceScreenController : MonoBehaviour {

	public delegate void SecondChanceScreenHandler(bool completedAds);
	private SecondChanceScreenHandler callback;

	public void Show(SecondChanceScreenHandler callback) {
		this.callback = callback;
		gameObject.SetActive(true);
	}

	public void OnClickYes() {
		Entry.Instance.rewardAds.Show(() => {
			// With Reward
			gameObject.SetActive(false);
			callback(true);
		});
	}

	public void OnClickNo() {
		// No ads
		gameObject.SetActive(false);
		callback(false);
	}
}
