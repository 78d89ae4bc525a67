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
            // Always returns the android value; converting a null MString throws a
            // NullReferenceException.
            return ms.android;
        }
    }
}
