/*
 * Builds English ordinal text from the end of the integer's decimal string.
 */
using System;
using UnityEngine;

namespace FMod
{
    public static class IntegerExtensions
    {
        public static string ToOrdinal(this int num)
        {
            string n = num.ToString();
            // The 11, 12 and 13 endings are checked first, so 112 gives 112th and not 112nd, while
            // 22 falls through to the 2 rule and gives 22nd.
            if (n.EndsWith("11"))
                return n + "th";
            if (n.EndsWith("12"))
                return n + "th";
            if (n.EndsWith("13"))
                return n + "th";
            if (n.EndsWith("1"))
                return n + "st";
            if (n.EndsWith("2"))
                return n + "nd";
            if (n.EndsWith("3"))
                return n + "rd";
            return n + "th";
        }
    }
}
