/*
 * Uppercases strings with the current culture's rules; other values are uppercased through
 * ToString, and null stays null.
 */
using System;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class ToUpperConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string txt)
            return txt.ToUpper();

        return value?.ToString()?.ToUpper();
    }
}
