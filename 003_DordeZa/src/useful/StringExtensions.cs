/*
 * String helpers of the useful library: IsNumeric is the number rule of the settings dialog
 * (digits with an optional decimal point and sign, invariant culture, so "2,5" is not a number).
 */
using System.Globalization;

namespace useful
{
    public static class StringExtensions
    {
        public static bool IsNumeric(this string value)
        {
            double number;
            return double.TryParse(value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number);
        }
    }
}
