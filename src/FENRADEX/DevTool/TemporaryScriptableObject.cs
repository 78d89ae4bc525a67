/*
 * Generic lookup for a ScriptableObject by asset name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FENRADEX.DevTool
{
    public static class TemporaryScriptableObject
    {
        private static Dictionary<string, ScriptableObject> instances = new Dictionary<string, ScriptableObject>();

        public static T GetTemporaryScriptableObject<T>(string assetName) where T : ScriptableObject
        {
            ScriptableObject instance;
            if (!instances.TryGetValue(assetName, out instance) || instance == null)
            {
                instance = ScriptableObject.CreateInstance<T>();
                instance.name = assetName;
                instances[assetName] = instance;
            }
            return instance as T;
        }
    }
}
