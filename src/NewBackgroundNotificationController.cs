/*
 * Shows a notification badge while the stored new-background flag is set, checking it on enable
 * and after each ball unlock; dismissing clears the flag and hides it.
 */
using UnityEngine;

public class NewBackgroundNotificationController : MonoBehaviour {
	[SerializeField] GameObject notificationObject;
    
    public void Awake() {
        // Subscribed in Awake and not OnEnable, so unlocks keep updating the badge while this
        // component is disabled, until OnDestroy.
        SpinBallController.OnUnlockedNewBall += SpinBallController_OnUnlockedNewBall;
    }

    public void OnDestroy() {
        SpinBallController.OnUnlockedNewBall -= SpinBallController_OnUnlockedNewBall;
    }

	void SpinBallController_OnUnlockedNewBall(int ballId) {
	    notificationObject.SetActive(Entry.Instance.backgroundManager.IsNewBackgroundAvailable);
	}

	public void OnEnable() {
	    notificationObject.SetActive(Entry.Instance.backgroundManager.IsNewBackgroundAvailable);
	}
	
	public void DismissNotification() {
	    Entry.Instance.backgroundManager.IsNewBackgroundAvailable = false;
	    notificationObject.SetActive(false);
	}
}
