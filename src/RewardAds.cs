/*
 * Wraps a Unity Ads rewarded-video placement: it reports whether the placement is ready and shows
 * it, calling the caller's callback only when the viewer finishes the video.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RewardAds : MonoBehaviour {
	
	private const string RewardPlacementId = "rewardedVideo";

	public bool IsAvailable {
		get {
			return Advertisement.IsReady(RewardPlacementId);
		}
	}

	public void Show(System.Action finishedCallback) {
		if (Advertisement.isShowing) {
			// There is already a running advertisement
			return;
		}

		System.Action<ShowResult> reward = (result) => {
			if (result == ShowResult.Finished) {
				finishedCallback.Invoke();
			}
		};

		Advertisement.Show(RewardPlacementId,
				new ShowOptions()
				{ resultCallback = reward });
	}
}
