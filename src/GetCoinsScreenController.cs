/*
 * Popup that awards coins. Show fills in the amount, stores it with a callback, and plays confetti
 * and sound. DoubleValue plays a rewarded ad and doubles the amount once it finishes. TakeTheCoins
 * adds the amount, closes the popup and invokes the callback. Show must come first, as the other
 * two use the stored amount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class GetCoinsScreenController : MonoBehaviour {
	public void Show(int value, bool hasDoubleButton, Action callback) {
		this.gameObject.SetActive(true);

		this.valueText.text = value.ToString();

		// Shown only when requested and a rewarded ad is ready.
		this.doubleButton.SetActive(hasDoubleButton && Entry.Instance.rewardAds.IsAvailable);

		ParticlesSystemRestarter.ForcePlayFromBegin(Entry.Instance.confetti);
		soundFxDelegate.Invoke();

		this.currentValue = value;
		this.callback = callback;
	}

	public void TakeTheCoins() {
		// Read before adding so the counter animation starts from the previous total.
		var oldCoinsCount = Entry.Instance.coinsManager.TotalCoins;
		Entry.Instance.coinsManager.AddCoins(this.currentValue);

		var uiAnimated = GetComponent<UIAnimatedActivation>();
		if (uiAnimated == null) {
			this.gameObject.SetActive(false);
		}
		else {
			uiAnimated.SetGameObjectActive(false);
		}

		ParticlesSystemRestarter.ForcePlayFromBegin(this.getCoinParticleSystem);
		// With particlesPerCoin 1 and the cap at 50, 30 coins emit 30 particles and 80 coins emit
		// 50.
		this.getCoinParticleSystem.Emit((int)Mathf.Min(this.maxParticlesCount, this.currentValue * particlesPerCoin));

		if (this.totalCoinsDisplayer.isActiveAndEnabled) {
			this.totalCoinsDisplayer.PlayCountAnimation(oldCoinsCount);
		}

		if (this.callback != null) {
			this.callback();
		}
		// Cleared so a second take cannot rerun the callback.
		this.callback = null;
	}

	public void DoubleValue() {
		Action showAdCallback = () => {
			this.currentValue *= 2;
			this.valueText.text = this.currentValue.ToString();
			this.doubleButton.SetActive(false);

			ParticlesSystemRestarter.ForcePlayFromBegin(Entry.Instance.confetti);
			soundFxDelegate.Invoke();
		};
		Entry.Instance.rewardAds.Show(showAdCallback);
	}

	[SerializeField]
	private Text valueText;
	[SerializeField]
	private GameObject doubleButton;

	[SerializeField]
	TotalCoinsDisplayer totalCoinsDisplayer;

	[Header("Particles effect")]
	[SerializeField]
	private ParticleSystem getCoinParticleSystem;

	private int currentValue;
	private Action callback;

	[SerializeField]
	private int maxParticlesCount = 50;
	[SerializeField]
	private float particlesPerCoin = 1;

    [Space]
    [SerializeField]
    private UnityEvent soundFxDelegate = new UnityEvent();
}
