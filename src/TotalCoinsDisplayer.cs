/*
 * Shows the saved coin total. It refreshes on enable and on each total change, except while a
 * counting animation runs. PlayCountAnimation counts the text up from a given value to the current
 * total over countingDuration. Disabling the component stops any count and clears its flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TotalCoinsDisplayer : MonoBehaviour
{
    [SerializeField]
    private Text text;

    private bool isCountingAnimation;

    [SerializeField]
    private float countingDuration = 2;

    private void Start()
    {
        Entry.Instance.coinsManager.OnTotalCoinsChanged += CoinsManager_OnTotalCoinsChanged;
    }

    private void CoinsManager_OnTotalCoinsChanged()
    {
        if (isCountingAnimation)
        {
            return;
        }

        UpdateText();
    }

    public void OnEnable()
    {
        UpdateText();
    }

    public void OnDisable()
    {
        StopAllCoroutines();
        isCountingAnimation = false;
    }

    private void UpdateText()
    {
        text.text = Entry.Instance.coinsManager.TotalCoins.ToString();
    }

    public void PlayCountAnimation(int fromValue)
    {
        StartCoroutine(CountAsync(fromValue));
    }

    private IEnumerator CountAsync(int fromValue)
    {
        isCountingAnimation = true;

        float t = 0;
        while (t < countingDuration)
        {
            t += Time.deltaTime;
            // The total is re-read every frame. Counting from 10 to 30 over 2 seconds shows 15 at
            // t = 0.5, with the result truncated.
            int currentValue = (int)Mathf.Lerp(fromValue, Entry.Instance.coinsManager.TotalCoins, t / countingDuration);
            text.text = currentValue.ToString();
            yield return null;
        }
        
        // Lerp clamps t/countingDuration at 1, so the final frame already shows the full total.
        isCountingAnimation = false;
    }
}
