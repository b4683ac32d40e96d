/*
 * True only for a string with at least one non-whitespace character; "  ", empty strings, null and
 * non-strings all give false.
 */
using System;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class IsNotNullOrWhiteSpaceToBoolConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string str)
            return !string.IsNullOrWhiteSpace(str);

        return false;
    }
}
