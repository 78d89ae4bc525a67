/*
 * Each LogEvent call sends one Analytics event carrying the configured name and value.
 */
using UnityEngine;

namespace FMod
{
    public class AnalyticsLogger : MonoBehaviour
    {
        [SerializeField] string eventName;
        [SerializeField] float valueToSum = 1f;

        public void LogEvent()
        {
            Analytics.LogEvent(eventName, valueToSum, null);
        }
    }
}
