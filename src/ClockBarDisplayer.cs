/*
 * Each frame, fills a bar with the remaining-time ratio for the arcade or wind mode. It also
 * switches a "Hurry" animator state and a sound object on while that ratio is low. Awake caches
 * the clock and mode objects from Entry.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockBarDisplayer : MonoBehaviour
{
    [SerializeField]
    private Image fillImage;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private Color calmColor;

    [SerializeField]
    private Image coloredImage;

    [SerializeField]
    private GameObject hurrySoundFx;

    private GameClock gameClock;

    private GameModes gameModes;

    [SerializeField]
    private float hurryTimeRatio = 0.4f;

    public void Awake()
    {
        gameClock = Entry.Instance.gameClock;
        gameModes = Entry.Instance.gameModes;
    }

    public void Update()
    {
        var gameModeRatio = CurrentGameModeRatio();
        fillImage.fillAmount = gameModeRatio;

        // Hurry applies only for ratios in (0, hurryTimeRatio]. With 0.4, a ratio of 0.25 hurries,
        // while 0.5 or an exhausted 0 returns the bar to calmColor and disables the animator.
        if (gameModeRatio <= hurryTimeRatio && gameModeRatio > 0)
        {
            animator.enabled = true;
            animator.SetBool("Hurry", true);
            hurrySoundFx.SetActive(true);
        }
        else
        {
            animator.SetBool("Hurry", false);
            animator.enabled = false;
            coloredImage.color = calmColor;
            hurrySoundFx.SetActive(false);
        }
    }

    /// <summary>
    /// Only Arcade and Wind map to a clock ratio. In any other mode this throws on every Update.
    /// </summary>
    private float CurrentGameModeRatio()
    {
        switch (gameModes.Mode)
        {
            case GameModes.GameMode.Arcade:
                return gameClock.CurrentArcadeModeRatio;
            case GameModes.GameMode.Wind:
                return gameClock.CurrentWindModeRatio;
            default:
                throw new System.NotImplementedException();
        }
    }
}
