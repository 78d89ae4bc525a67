/*
 * Static alert entry point that takes a repeat count and a console message.
 */
using UnityEngine;

namespace FENRADEX.DevTool
{
    public static class IssueAlert
    {
        public static void Alert(int repeatTimes, string consoleMesage)
        {
            for (int i = 0; i < repeatTimes; i++)
                Debug.LogError(consoleMesage);
        }
    }
}
