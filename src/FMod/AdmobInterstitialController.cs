#define ENABLE_ADMOB

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
#if ENABLE_ADMOB
using GoogleMobileAds.Api;
#endif

namespace FMod
{
    public class AdmobInterstitialController : MonoBehaviour
    {
		const string EnableKey = "EnableInterstitialAds";
		public static event Action OnAdsDisabled;
		public static bool EnableAds {
			get {
				return PlayerPrefs.GetInt (EnableKey, 1) == 1;
			}
			set {
				PlayerPrefs.SetInt (EnableKey, value ? 1 : 0);
				PlayerPrefs.Save ();
				if (!value && OnAdsDisabled != null) {
					OnAdsDisabled.Invoke ();
				}
			}
		}

		[SerializeField] MString interstitialUnitId;
        [SerializeField] bool requestNewAdOnShow = true;
        [SerializeField] bool showOnLoaded;
        [SerializeField] int skipCount = 2;
        
#if ENABLE_ADMOB
		InterstitialAd interstitial;
#endif

		[Header ("Editor test")]
		[SerializeField] float loadSuccessRate = 0.2f;

		[Space]
        [SerializeField] UnityEvent onFailedToShowAds = new UnityEvent();
        [SerializeField] UnityEvent onOpenAds = new UnityEvent();
        [SerializeField] UnityEvent onCloseAds = new UnityEvent();

		static Dictionary<string, int> showsCount = new Dictionary<string, int>();

        public void Awake()
        {
			if (EnableAds) {
				RequestNewAds ();
			}
        }

		public void OnDestroy()
		{
#if ENABLE_ADMOB
			if (interstitial != null)
			{
				interstitial.OnAdLoaded -= Interstitial_OnAdLoaded;
				interstitial.OnAdOpening -= Interstitial_OnAdOpening;
				interstitial.OnAdClosed -= Interstitial_OnAdClosed;
				interstitial.Destroy();
			}
#endif
		}

		private void RequestNewAds()
		{			
			int _showCount = 0;
			showsCount.TryGetValue (interstitialUnitId, out _showCount);
			if (_showCount < skipCount) {				
				return;
			}
#if ENABLE_ADMOB
			interstitial = new InterstitialAd(interstitialUnitId);

			// Create an empty ad request.
			AdRequest request = new AdRequest.Builder().Build();

			// Load the interstitial with the request.
			interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
            interstitial.OnAdOpening += Interstitial_OnAdOpening;
            interstitial.OnAdClosed += Interstitial_OnAdClosed;
            interstitial.LoadAd(request);            
#endif
        }

        private void Interstitial_OnAdClosed(object sender, EventArgs e)
        {
            onCloseAds.Invoke();
            Debug.Log("Ads closed");
        }

        private void Interstitial_OnAdOpening(object sender, EventArgs e)
        {
            onOpenAds.Invoke();
            Debug.Log("Ads openned");
        }

        private bool IsAdLoaded()
        {
			if (Application.isEditor) {
				return UnityEngine.Random.value < loadSuccessRate;
			}
#if ENABLE_ADMOB
            return interstitial.IsLoaded();
#else
            return true;
#endif
		}

        private void Interstitial_OnAdLoaded(object sender, EventArgs e)
		{ 
            if (this == null) return;

			if (showOnLoaded)
			{
				TryShowAds();
			}
		}

		public void TryShowAds()
		{
			if (!EnableAds) {
				return; 
			}
			int _showCount = 0;
			showsCount.TryGetValue (interstitialUnitId, out _showCount);
			_showCount++;
			showsCount [interstitialUnitId] = _showCount;
			if (_showCount <= skipCount) {
				RequestNewAds ();
				return; 
			}
			if (IsAdLoaded()) {
#if ENABLE_ADMOB
				interstitial.Show ();
#endif
				if (requestNewAdOnShow) {
					RequestNewAds ();
				}
            }
            else {
                onFailedToShowAds.Invoke();
                Debug.Log("Failed to show ads");
            }
		}

        public void TryShowAdsDelay(float delayTime)
        {
			Invoke ("TryShowAds", delayTime);
        }
    }
}
