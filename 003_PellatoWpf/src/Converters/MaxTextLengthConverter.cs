using System;
using System.Globalization;

using Logic.Helpers;

namespace Pellato.Wpf.Converters;

/// <summary>
/// Provide Methods to trim text at maximum length (Add "..." at the end).
/// </summary>

public class MaxTextLengthConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string text)
        {
            // The maximum length comes in as a string ConverterParameter; a missing parameter or a
            // non-string value passes through unchanged.
            if (parameter is string length)
            {
                return TextLimiter(text, length);
            }
        }
        return value;
    }

    // Common Method to Trim Text with a value of max text length
    private object TextLimiter(string text, string textLength)
    {
        // Text whose limit doesn't parse as an int is shown in full.
        var isParsable = int.TryParse(textLength, out var maxLength);

        if (!isParsable)
        {
            return text;
        }

        // Make sure length is not under 1. If it is under 1, method should return without any action
        if (maxLength < 1)
        {
            return text;
        }

        var newResult = Common.Substring(text, 0, maxLength);

        // If result is equal to the previous output of text, just return the actual value
        if (newResult?.Length == text?.Length)
        {
            // Text already within the limit gets no ellipsis.
            return text;
        }

        // Return the limited text
        return $"{newResult}...";
    }
}
