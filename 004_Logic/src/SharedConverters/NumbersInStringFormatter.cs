/*
 * Inserts space thousands separators into every run of digits in a text, and leaves a run that
 * does not fit an int unchanged.
 */
using System;
using System.Text.RegularExpressions;

namespace Logic.SharedConverters;

public static class NumbersInStringFormatter
{
    public static string Convert(string text)
    {
        return Regex.Replace(text, @"\d+", item => FormatNumber(item.Value));
    }

    private static string FormatNumber(string stringNumber)
    {
        try
        {
            var inNumber = System.Convert.ToInt32(stringNumber);
            var nfi = new System.Globalization.NumberFormatInfo { NumberGroupSeparator = " " };

            // Example: "1234567" becomes "1 234 567" and "007" becomes "7".
            return inNumber.ToString("n0", nfi);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            return stringNumber;
        }
    }
}
