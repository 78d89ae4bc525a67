/*
 * On enable, shows the fan icon in Wind mode or in Practice with practiceWithWind set, and hides
 * it otherwise.
 */
using UnityEngine;

public class FanIconController : MonoBehaviour
{
    [SerializeField]
    private GameObject fanObject;

    public void OnEnable()
    {
        var currentMode = Entry.Instance.gameModes.Mode;
        if (currentMode == GameModes.GameMode.Wind ||
            (currentMode == GameModes.GameMode.Practice && BallFlapper.practiceWithWind))
        {
            fanObject.SetActive(true);
        }
        else
        {
            fanObject.SetActive(false);
        }
    }
}
