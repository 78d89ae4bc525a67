/*
 * Shows the practice-mode price on enable and lets the button start the purchase through the
 * shared purchaser. A null cost label disables the button and shows a no-internet message instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPracticeModeButtonController : MonoBehaviour {

    [SerializeField]
    private Button button;

    [SerializeField]
    private Text costText;

    public void OnEnable() {

        string label = Entry.Instance.bouncyBasketPurchaser.GetPracticeModeCostLabel();

        if (label != null) {

            costText.text = label;

            button.GetComponent<Button>().interactable = true;

        } else {

            costText.text = "No Internet";
            button.interactable = false;

        }

    }

    public void Buy() {
        Entry.Instance.bouncyBasketPurchaser.BuyPracticeMode();
    }

}
