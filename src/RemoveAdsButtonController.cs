/*
 * Makes the attached button interactable only while ads are enabled, reading the flag on enable
 * and again when the ad controller reports that ads were disabled.
 */
using UnityEngine;
using FMod;
using UnityEngine.UI;

public class RemoveAdsButtonController : MonoBehaviour {

	public void Awake() {
		AdmobInterstitialController.OnAdsDisabled += AdmobInterstitialController_OnAdsDisabled;
	}

	public void OnEnable () {
		// Initially set the state
		GetComponent<Button>().interactable = AdmobInterstitialController.EnableAds;
	}

	private void AdmobInterstitialController_OnAdsDisabled() {
		GetComponent<Button>().interactable = AdmobInterstitialController.EnableAds;
	}
}
