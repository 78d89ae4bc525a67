// Stand-in for Fabric Crashlytics: prints the crash requests instead of crashing.
using System;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void Crash() { Console.WriteLine("[crashlytics] crash requested"); }
        public static void ThrowNonFatal() { Console.WriteLine("[crashlytics] non-fatal exception reported"); }
    }
}
