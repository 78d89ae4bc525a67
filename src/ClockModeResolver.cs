/*
 * On each enable, hides all three clock objects and then shows the one for the current game mode.
 * Arcade and Wind share the arcade clock, and any other mode leaves all three hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockModeResolver : MonoBehaviour
{
    [SerializeField]
    private GameObject timeModeClock;

    [SerializeField]
    private GameObject arcadeModeClock;

    [SerializeField]
    private GameObject practiceModeClock;

    public void OnEnable()
    {
        // Hiding everything first keeps a clock from a previous mode from staying visible.
        timeModeClock.SetActive(false);
        arcadeModeClock.SetActive(false);
        practiceModeClock.SetActive(false);

        switch (Entry.Instance.gameModes.Mode)
        {
            case GameModes.GameMode.Time:
                timeModeClock.SetActive(true);
                break;
            case GameModes.GameMode.Arcade:
            case GameModes.GameMode.Wind:
                arcadeModeClock.SetActive(true);
                break;
            case GameModes.GameMode.Practice:
                practiceModeClock.SetActive(true);
                break;
            default:
                break;
        }
    }
}
