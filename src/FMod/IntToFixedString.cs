/*
 * Writes an int with leading zeros to a fixed width of two digits, as product ids expect (3 gives "03").
 */
using System.Globalization;

namespace FMod
{
    public static class IntToFixedString
    {
        private const string Format = "D2";

        public static string ToFixedString(int value)
        {
            return value.ToString(Format, CultureInfo.InvariantCulture);
        }
    }
}
