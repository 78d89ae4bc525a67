// Stand-in for Unity Ads (rewarded video): always ready; Show prints a line and reports the result at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // No code sets these; tests may set them by reflection.
        private static bool ready = true;
        private static ShowResult result = ShowResult.Finished;

        public static bool isShowing { get; private set; }

        public static bool IsReady(string placementId) { return ready; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!ready) { showOptions?.resultCallback?.Invoke(ShowResult.Failed); return; }
            Console.WriteLine("[ad] rewarded video shown");
            isShowing = true;
            try { showOptions?.resultCallback?.Invoke(result); }
            finally { isShowing = false; }
        }
    }
}
