/*
 * String helpers of the useful library: IsNumeric is the number rule of the settings dialog
 * (digits with an optional decimal point, invariant culture, as the pattern in frmMain.IsValidNumber;
 * so "2,5" and "-1" are not numbers).
 */
using System.Globalization;

namespace useful
{
    public static class StringExtensions
    {
        public static bool IsNumeric(this string value)
        {
            double number;
            return double.TryParse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number);
        }
    }
}
