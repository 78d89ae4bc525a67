/*
 * Shows whether the player can afford a ball spin by switching between two object groups and the
 * get button's interactable state, refreshing on enable and whenever the coin total changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewBallBarController : MonoBehaviour {

	[Space]
	[SerializeField] private GameObject enoughCoinsObjects;
	[SerializeField] private GameObject notEnoughCoinsObjects;
	[SerializeField] private Text notEnoughCoinsText;
	[SerializeField] private Button getButton;

	public void Start() {
		Entry.Instance.coinsManager.OnTotalCoinsChanged += CoinsManager_OnTotalCoinsChanged;
	}

	private void CoinsManager_OnTotalCoinsChanged() {
		UpdateBar();
	}

	public void OnEnable () {
		UpdateBar();	
	}
	
	public void UpdateBar () {
		int coinsToGo = GetCoinsToGo();

		if (coinsToGo == 0) {
			// Had enough coins
			notEnoughCoinsObjects.SetActive(false);
			enoughCoinsObjects.SetActive(true);
			getButton.interactable = true;

		} else {
			// Not enoughs coins
			notEnoughCoinsObjects.SetActive(true);
			enoughCoinsObjects.SetActive(false);
			getButton.interactable = false;
			notEnoughCoinsText.text = string.Format("{0} TO GO!", coinsToGo);
		}
	}

	private int GetCoinsToGo() {
		// Negative when coins fall short of the spin cost; for example 30 coins against a cost of
		// 100 gives -70, which is returned as 70 and shown as "70 TO GO!".
		int coinsNeeded = Entry.Instance.coinsManager.TotalCoins - Entry.Instance.ballsInfo.SpinCost;

		if (coinsNeeded >= 0) {
			return 0;
		} else {
			return -coinsNeeded;
		}
	}
}
