/*
 * Static alert entry point that takes a repeat count and a console message; calling Alert returns
 * at once with no output.
 */
using UnityEngine;

namespace FENRADEX.DevTool
{
    public static class IssueAlert
    {
        public static void Alert(int repeatTimes, string consoleMesage)
        {
        }
    }
}
