/*
 * Shows the current game's coin tally. The text resets to "0" on each enable and updates whenever
 * the coins manager reports a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentGameCoinsDisplayer : MonoBehaviour
{
    [SerializeField]
    private Text text;

    public void Awake()
    {
        Entry.Instance.coinsManager.OnCurrentGameCoinsChanged += CoinsManager_OnCurrentGameCoinsChanged;
    }

    public void OnEnable()
    {
        text.text = "0";
    }

    private void CoinsManager_OnCurrentGameCoinsChanged()
    {
        text.text = Entry.Instance.coinsManager.CurrentGameCoins.ToString();
    }
}
