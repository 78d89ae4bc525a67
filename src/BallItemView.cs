/*
 * Shows one ball in the picker. SetLocked updates the lock overlay and the shadow, and SetView
 * starts the bounce and spin for the viewed unlocked ball, or stops them and resets its pose.
 */
using UnityEngine;

using FH.Core.Gameplay.HelperComponent;

public class BallItemView : MonoBehaviour {
	[SerializeField] ItemLocker itemLocker;
	[SerializeField] Rotator rotator;
	[SerializeField] BallUIBouncing ballUIBouncing;
	[SerializeField] GameObject ballShadow;

	bool isLocked;
	bool isViewing;

	public void OnEnable() {
	    // The animations stay off unless the item is both viewed and unlocked.
	    if (! isViewing || isLocked) {
			ballUIBouncing.enabled = false;
			rotator.enabled = false;
	    }
	}

	public void SetLocked(bool isLocked) {
		this.isLocked = isLocked;
		itemLocker.SetLocked(isLocked);
		ballShadow.SetActive(!isLocked);
	}

	public void SetView(bool isViewing) {
		this.isViewing = isViewing;
		if (isLocked)
			return;

		if (isViewing) {
			ballUIBouncing.enabled = true;
			rotator.enabled = true;
		} else {
            ballUIBouncing.enabled = false;
			rotator.enabled = false;

			RectTransform t = ballUIBouncing.GetComponent<RectTransform>();
			// Puts the ball back at rest so the next view starts from a neutral pose.
			t.anchoredPosition = Vector2.zero;
			t.rotation = Quaternion.Euler(0f, 0f, 0f);
		}
	}
}
