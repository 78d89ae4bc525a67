/*
 * The static flag lets Awake's one-time branch run only for the first instance; that branch only
 * sets the flag.
 */
using UnityEngine;

namespace FMod
{
    public class FirebaseAnalyticsInit : MonoBehaviour
    {
        static bool inited = false;
        void Awake()
        {
            if (!inited)
            {
                inited = true;
            }
        }
    }
}
