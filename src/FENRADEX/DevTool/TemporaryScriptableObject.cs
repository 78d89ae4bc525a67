/*
 * Generic lookup for a ScriptableObject by asset name; as written it always returns null.
 */
using UnityEngine;

namespace FENRADEX.DevTool
{
    public static class TemporaryScriptableObject
    {
        public static T GetTemporaryScriptableObject<T>(string assetName) where T : ScriptableObject
        {
            return null;
        }
    }
}
