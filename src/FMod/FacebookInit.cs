/*
 * Starts the Facebook SDK once, then flushes cached Analytics data when the SDK reports that it is
 * ready.
 */
using UnityEngine;
using Facebook.Unity;

namespace FMod
{
    public class FacebookInit : MonoBehaviour
    {
        // Awake function from Unity's MonoBehavior
        public void Awake()
        {
            // The check skips Init when the SDK is already set up, for example by an earlier
            // instance.
            if (!FB.IsInitialized)
            {
                FB.Init(OnFBInitialized);
            }
        }

        private void OnFBInitialized()
        {
            Analytics.FlushCache();
        }
    }
}
