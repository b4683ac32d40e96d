/*
 * Replaces each lowercase x in a string with #, so "AxBx" becomes "A#B#"; uppercase X and
 * non-strings are left alone.
 */
using System;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class TankCodeHashConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string text)
            return text.Replace('x', '#');

        return value;
    }
}
