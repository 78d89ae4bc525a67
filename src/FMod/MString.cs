/*
 * Serializable holder for per-platform strings that converts implicitly to a plain string.
 */
using System;
using UnityEngine;

namespace FMod
{
    [Serializable]
    public class MString
    {
        [SerializeField] string iOS;
        [SerializeField] string android;
        [SerializeField] string defaultValue = string.Empty;

        public static implicit operator string(MString ms)
        {
            // The value of the platform the game runs on, else the default; converting a null
            // MString throws a NullReferenceException.
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    return ms.iOS;
                case RuntimePlatform.Android:
                    return ms.android;
                default:
                    return ms.defaultValue;
            }
        }
    }
}
