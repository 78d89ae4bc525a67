/*
 * Shows a notice while the saved count of new balls is above zero. The count is re-checked on
 * enable and whenever SpinBallController reports an unlock. Dismissing zeroes the count, saves it,
 * and hides the notice.
 */
using UnityEngine;

public class NewBallNotificationController : MonoBehaviour {

	[SerializeField]
	private GameObject notificationObject;

	public void Awake() {

        SpinBallController.OnUnlockedNewBall += SpinBallController_OnUnlockedNewBall; ;

    }

    public void OnDestroy() {

        SpinBallController.OnUnlockedNewBall -= SpinBallController_OnUnlockedNewBall;

    }

    private void SpinBallController_OnUnlockedNewBall(int ballId) {

        notificationObject.SetActive(Entry.Instance.ballsManager.Data.NewBallsCount > 0);

    }

    public void OnEnable() {

        notificationObject.SetActive(Entry.Instance.ballsManager.Data.NewBallsCount > 0);

    }

    public void DismissNotification() {

        Entry.Instance.ballsManager.Data.NewBallsCount = 0;
        // Saved at once so the dismissal persists.
        Entry.Instance.ballsManager.SaveData();

        notificationObject.SetActive(false);

    }

}
