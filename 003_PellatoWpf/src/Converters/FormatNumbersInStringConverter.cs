/*
 * Inserts space group separators into every run of digits in a string, so "Total 1234567" becomes
 * "Total 1 234 567"; non-strings pass through.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Pellato.Wpf.Converters;

public class FormatNumbersInStringConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string s)
        {
            var result = Regex.Replace(s, @"\d+", item => FormatNumber(item.Value));
            return result;
        }

        return value;
    }

    private string FormatNumber(string stringNumber)
    {
        try
        {
            var number = System.Convert.ToInt32(stringNumber);
            var nfi = new NumberFormatInfo { NumberGroupSeparator = " "};
            return number.ToString("n0", nfi);
        }
        catch (Exception ex)
        {
            // A digit run too long for Int32, such as 99999999999, throws OverflowException; it is
            // written to the console and the run is kept as written.
            Console.WriteLine(ex);
            return stringNumber;
        }
    }
}
