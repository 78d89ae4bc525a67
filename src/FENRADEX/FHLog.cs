/*
 * Static logging wrapper with plain and context-object overloads for the log, warning and error
 * levels. Every method body is empty, so calls made through it print nothing and have no effect.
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
        }
        public static void Log(object message, UnityEngine.Object context) { }

        public static void LogWarning(object message) { }
        public static void LogWarning(object message, UnityEngine.Object context) { }
        public static void LogError(object message) { }
        public static void LogError(object message, UnityEngine.Object context) { }
    }
}
