/*
 * Hides the rewards section once the ball data's AvailableCount equals the number of unlock
 * states, that is, once every ball is unlocked; it checks on enable and after each newly unlocked
 * ball.
 */
using UnityEngine;

public class RewardController : MonoBehaviour {

	[SerializeField] private GameObject rewardsRoot;

	public void Start() {
		SpinBallController.OnUnlockedNewBall += SpinBallController_OnUnlockedNewBall;
	}

	public void OnDestroy() {
		SpinBallController.OnUnlockedNewBall -= SpinBallController_OnUnlockedNewBall;
	}

	private void SpinBallController_OnUnlockedNewBall(int ballId) {
		UpdateRewardVisibility();
	}

	public void OnEnable () {
		UpdateRewardVisibility();
	}

	private void UpdateRewardVisibility() {
		if (Entry.Instance.ballsManager.Data.AvailableCount == Entry.Instance.ballsManager.Data.UnlockStates.Count) {
			rewardsRoot.SetActive(false);
			
		} else {
			rewardsRoot.SetActive(true);
		}
	}
}
