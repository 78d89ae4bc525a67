/*
 * Signs the local user in to the social platform and raises OnUserAuthenticated when that succeeds.
 */
using System;
using UnityEngine;

namespace FMod
{
    public static class LoginToSocialPlatform
    {
        public static event Action OnUserAuthenticated;

        public static void TryAuthenticate()
        {
            Social.localUser.Authenticate(OnAuthenticated);
        }

        private static void OnAuthenticated(bool success)
        {
            if (!success)
            {
                Debug.LogWarning("Sign-in to the social platform failed");
                return;
            }

            if (OnUserAuthenticated != null)
            {
                OnUserAuthenticated();
            }
        }
    }
}
