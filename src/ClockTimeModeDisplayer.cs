/*
 * Each frame, writes the clock's countdown as two-digit minutes and seconds. It also switches the
 * hurry animation and sound on during the last hurryTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockTimeModeDisplayer : MonoBehaviour
{
    [SerializeField]
    private Text displayText;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private Color calmColor;

    [SerializeField]
    private GameObject hurrySoundFx;

    [SerializeField]
    private float hurryTime = 3;

    public void Update()
    {
        var timer = Entry.Instance.gameClock.CurrentCountDown;

        // A countdown of 125.7 gives 2 minutes and (int)5.7 = 5 seconds, shown as "02 : 05".
        // Fractions are truncated, not rounded.
        int minutes = (int)(timer / 60f);
        int seconds = (int)(timer - minutes * 60);

        displayText.text = $"{minutes:00} : {seconds:00}";

        // Zero is excluded, so an expired timer shows the calm state.
        if (timer <= hurryTime && timer > 0)
        {
            animator.enabled = true;
            animator.SetBool("Hurry", true);
            hurrySoundFx.SetActive(true);
        }
        else
        {
            animator.SetBool("Hurry", false);
            animator.enabled = false;
            displayText.color = calmColor;
            hurrySoundFx.SetActive(false);
        }
    }
}
