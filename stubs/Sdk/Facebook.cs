// Stand-in for the Facebook SDK: Init succeeds at once; app events are printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        // One line: the event, the value to sum when given, then key=value parameters.
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            var line = "[analytics] " + logEvent;
            if (valueToSum.HasValue) line += " " + valueToSum.Value.ToString(CultureInfo.InvariantCulture);
            if (parameters != null) line += string.Concat(parameters.Select(p => " " + p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            Console.WriteLine(line);
        }
    }
}
