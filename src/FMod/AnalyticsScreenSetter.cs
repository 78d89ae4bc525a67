/*
 * Reports the named screen to Analytics whenever the component is enabled and, with
 * clearScreenOnDisable set, clears its screen class when it is disabled. Toggling the GameObject
 * therefore tracks when that screen is entered and left.
 */
using UnityEngine;

namespace FMod
{
    public class AnalyticsScreenSetter : MonoBehaviour
    {
        [SerializeField] string screenName;
        [SerializeField] string screenClass = "AppRoot";
        [SerializeField] bool clearScreenOnDisable;

        public void OnEnable()
        {
            Analytics.SetScreen(screenName, screenClass);
        }

        public void OnDisable()
        {
            if (clearScreenOnDisable)
                Analytics.ClearScreen(screenClass);
        }
    }
}
