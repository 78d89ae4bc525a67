/*
 * Static front for analytics events. Events logged before the Facebook SDK is initialised wait in a
 * cache, which FlushCache hands to the SDK once it is ready.
 */
using System.Collections.Generic;
using Facebook.Unity;

namespace FMod
{
    public static class Analytics
    {
        private const string SetScreenEvent = "SetScreen";
        private const string ClearScreenEvent = "ClearScreen";
        private const string ScreenNameParameter = "screen_name";
        private const string ScreenClassParameter = "screen_class";

        private static List<CachedEvent> cache = new List<CachedEvent>();

        public static void LogEvent(string name, float valueToSum = 1, Dictionary<string, object> parameters = null)
        {
            if (!FB.IsInitialized)
            {
                cache.Add(new CachedEvent(name, valueToSum, parameters));
                return;
            }

            // Earlier events go first, should the SDK be ready before FlushCache is called.
            FlushCache();
            FB.LogAppEvent(name, valueToSum, parameters);
        }

        public static void SetScreen(string name, string screenClass)
        {
            LogEvent(SetScreenEvent, 1, new Dictionary<string, object>
            {
                { ScreenNameParameter, name },
                { ScreenClassParameter, screenClass }
            });
        }

        public static void ClearScreen(string screenClass)
        {
            LogEvent(ClearScreenEvent, 1, new Dictionary<string, object>
            {
                { ScreenClassParameter, screenClass }
            });
        }

        public static void FlushCache()
        {
            if (!FB.IsInitialized || cache.Count == 0)
                return;

            List<CachedEvent> events = cache;
            cache = new List<CachedEvent>();
            foreach (CachedEvent cachedEvent in events)
            {
                FB.LogAppEvent(cachedEvent.Name, cachedEvent.ValueToSum, cachedEvent.Parameters);
            }
        }

        private class CachedEvent
        {
            public readonly string Name;
            public readonly float ValueToSum;
            public readonly Dictionary<string, object> Parameters;

            public CachedEvent(string name, float valueToSum, Dictionary<string, object> parameters)
            {
                Name = name;
                ValueToSum = valueToSum;
                Parameters = parameters;
            }
        }
    }
}
