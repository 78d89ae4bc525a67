/*
 * Static logging wrapper with plain and context-object overloads for the log, warning and error
 * levels.
 */
using FENRADEX.DevTool;
using System;
using UnityEngine;

namespace FENRADEX
{
    public static class FHLog
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }
        public static void Log(object message, UnityEngine.Object context) { Debug.Log(message, context); }

        public static void LogWarning(object message) { Debug.LogWarning(message); }
        public static void LogWarning(object message, UnityEngine.Object context) { Debug.LogWarning(message, context); }
        public static void LogError(object message) { Debug.LogError(message); }
        public static void LogError(object message, UnityEngine.Object context) { Debug.LogError(message, context); }
    }
}
